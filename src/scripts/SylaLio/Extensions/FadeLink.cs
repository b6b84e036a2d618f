/*
 * Extension methods that start fades and fills on Unity objects by forwarding each request to
 * FadeManager.Instance, which performs the timed change. Each target type has a pair of overloads:
 * a short form that takes time and ease first and reorders its arguments into the fully defaulted
 * form, and the defaulted form, which is the one that calls the manager. The recursive methods
 * walk a Transform hierarchy depth-first and fade any Renderer, TextMesh, Image or Text found on
 * each visited object with the same target, time and delay. Nothing here keeps state between
 * calls.
 */
using SylaLio.Fade;

using UnityEngine;
using UI = UnityEngine.UI;

namespace SylaLio
{
    public static class FadeLink
    {
        //////////////////////////////////////////
        // Recursive Object Fade

        public static void FadeToRecursive(this GameObject gameObject, float colorAlpha, float time = .3f, float delay = 0)
        { FadeToRecursive(gameObject.transform, colorAlpha, time, delay); }

        /// <summary>
        /// Both GameObject forms pass no component flags, so all four component kinds are included;
        /// they differ from the Transform forms only in starting from the object's transform.
        /// </summary>
        public static void FadeToRecursive(this GameObject gameObject, Color color, float time = .3f, float delay = 0)
        { FadeToRecursive(gameObject.transform, color, time, delay); }

        /// <summary>
        /// The root is faded whatever its active state, and then the walk descends; each flag only
        /// decides whether that component kind on this object is faded.
        /// </summary>
        public static void FadeToRecursive(this Transform transform, float colorAlpha,
            float time = .3f, float delay = 0,
            bool renderers = true, bool textMeshes = true, bool images = true, bool texts = true)
        {
            // Unity's bool conversion is false for both a null reference and a destroyed
            // Transform, so a stale reference ends this branch quietly instead of throwing.
            if (!transform)
                return;

            // GetComponent returns the Renderer base type, so a SpriteRenderer found here binds to
            // the Renderer overload of FadeTo, not the SpriteRenderer one, because overloads are
            // picked from the static type.
            if (renderers && transform.GetComponent<Renderer>())
                FadeTo(transform.GetComponent<Renderer>(), colorAlpha, time, delay);

            if (textMeshes && transform.GetComponent<TextMesh>())
                FadeTo(transform.GetComponent<TextMesh>(), colorAlpha, time, delay);

            // Image and Text both derive from Graphic, so both reach the Graphic overload.
            if (images && transform.GetComponent<UI.Image>())
                FadeTo(transform.GetComponent<UI.Image>(), colorAlpha, time, delay);

            if (texts && transform.GetComponent<UI.Text>())
                FadeTo(transform.GetComponent<UI.Text>(), colorAlpha, time, delay);

            // Iterating a Transform yields its direct children. Only children active in the
            // hierarchy are visited, so an inactive child keeps its colour along with its whole
            // subtree: for root, then A (inactive), then B under A, B is skipped even if B itself
            // is active, since activeInHierarchy is false under an inactive parent.
            foreach (Transform childTr in transform)
                if (childTr.gameObject.activeInHierarchy)
                    FadeToRecursive(childTr, colorAlpha, time, delay);
        }

        /// <summary>
        /// Same walk as the alpha version, but each component gets a full Color rather than only an
        /// alpha.
        /// </summary>
        public static void FadeToRecursive(this Transform transform, Color color,
            float time = .3f, float delay = 0,
            bool renderers = true, bool textMeshes = true, bool images = true, bool texts = true)
        {
            if (!transform)
                return;

            if (renderers && transform.GetComponent<Renderer>())
                FadeTo(transform.GetComponent<Renderer>(), color, time, delay);

            if (textMeshes && transform.GetComponent<TextMesh>())
                FadeTo(transform.GetComponent<TextMesh>(), color, time, delay);

            if (images && transform.GetComponent<UI.Image>())
                FadeTo(transform.GetComponent<UI.Image>(), color, time, delay);

            if (texts && transform.GetComponent<UI.Text>())
                FadeTo(transform.GetComponent<UI.Text>(), color, time, delay);

            foreach (Transform childTr in transform)
                if (childTr.gameObject.activeInHierarchy)
                    FadeToRecursive(childTr, color, time, delay);
        }

        //////////////////////////////////////////
        // Fill

        public static void FillTo(this UI.Image image, float fillAmount,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FillTo(image, fillAmount, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// FillTo(img, 1f) and FillTo(img, 1f, 0.5f) can only bind here, since the short form needs
        /// both time and ease; FillTo(img, 1f, 0.5f, true) binds to the short form because its
        /// fourth argument is a bool.
        /// </summary>
        public static void FillTo(this UI.Image image, float fillAmount,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fill(image, fillAmount, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// CustomFillImage gets the same pair of forms as Image and goes to the manager's Fill
        /// overload for that type.
        /// </summary>
        public static void FillTo(this CustomFillImage image, float fillAmount,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FillTo(image, fillAmount, time, delay, ease, ignoreTimeScale); }

        public static void FillTo(this CustomFillImage image, float fillAmount,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fill(image, fillAmount, time, delay, ease, ignoreTimeScale); }

        //////////////////////////////////////////
        // Fade UI

        public static void FadeTo(this UI.Graphic graphic, Color color,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FadeTo(graphic, color, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// Both Color forms for Graphic reach FadeManager.Instance.Fade with the same arguments,
        /// only reordered.
        /// </summary>
        public static void FadeTo(this UI.Graphic graphic, Color color,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(graphic, color, time, delay, ease, ignoreTimeScale); }


        public static void FadeTo(this UI.Graphic graphic, float colorAlpha,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FadeTo(graphic, colorAlpha, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// A call such as FadeTo(g, 0f) picks this alpha-only form, while FadeTo(g, Color.clear)
        /// picks the Color form.
        /// </summary>
        public static void FadeTo(this UI.Graphic graphic, float colorAlpha,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(graphic, colorAlpha, time, delay, ease, ignoreTimeScale); }


        //////////////////////////////////////////
        // Fade Material

        public static void FadeTo(this Material mat, Color color,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FadeTo(mat, color, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this Material mat, Color color,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(mat, color, time, delay, ease, ignoreTimeScale); }


        public static void FadeTo(this Material mat, float colorAlpha,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FadeTo(mat, colorAlpha, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this Material mat, float colorAlpha,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(mat, colorAlpha, time, delay, ease, ignoreTimeScale); }



        /// <summary>
        /// Each material in the array gets its own Fade call with identical arguments. An empty
        /// array makes no calls, and a null array throws NullReferenceException from the foreach.
        /// </summary>
        public static void FadeTo(this Material[] mats, Color color,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FadeTo(mats, color, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this Material[] mats, Color color,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            foreach (var mat in mats)
                FadeManager.Instance.Fade(mat, color, time, delay, ease, ignoreTimeScale);
        }


        public static void FadeTo(this Material[] mats, float colorAlpha,
            float time, bool ease, bool ignoreTimeScale = false, float delay = 0)
        { FadeTo(mats, colorAlpha, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this Material[] mats, float colorAlpha,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        {
            foreach (var mat in mats)
                FadeManager.Instance.Fade(mat, colorAlpha, time, delay, ease, ignoreTimeScale);
        }

        //////////////////////////////////////////
        // Fade TextMesh
        public static void FadeTo(this TextMesh tMesh, Color color,
            float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        { FadeTo(tMesh, color, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// The TextMesh, Renderer and SpriteRenderer short forms take delay before ignoreTimeScale,
        /// unlike the Graphic and Material ones. Here FadeTo(t, c, 0.5f, true, 0.2f) sets a 0.2
        /// delay, whereas the Graphic short form expects ignoreTimeScale in that position.
        /// </summary>
        public static void FadeTo(this TextMesh tMesh, Color color,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(tMesh, color, time, delay, ease, ignoreTimeScale); }


        public static void FadeTo(this TextMesh tMesh, float colorAlpha,
            float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        { FadeTo(tMesh, colorAlpha, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this TextMesh tMesh, float colorAlpha,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(tMesh, colorAlpha, time, delay, ease, ignoreTimeScale); }

        //////////////////////////////////////////
        // Fade Renderer

        public static void FadeTo(this Renderer renderer, Color color,
            float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        { FadeTo(renderer, color, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this Renderer renderer, Color color,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(renderer, color, time, delay, ease, ignoreTimeScale); }


        public static void FadeTo(this Renderer renderer, float colorAlpha,
            float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        { FadeTo(renderer, colorAlpha, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// This form names its parameter alpha while the short form names it colorAlpha. A call
        /// written with alpha: 0.5f binds only here; one written with colorAlpha: 0.5f binds only
        /// to the short form and then also needs time and ease.
        /// </summary>
        public static void FadeTo(this Renderer renderer, float alpha,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(renderer, alpha, time, delay, ease, ignoreTimeScale); }

        //////////////////////////////////////////
        // Fade Sprite Renderer
        public static void FadeTo(this SpriteRenderer renderer, Color color,
            float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        { FadeTo(renderer, color, time, delay, ease, ignoreTimeScale); }

        /// <summary>
        /// A variable typed SpriteRenderer picks these overloads over the Renderer ones as the more
        /// specific match.
        /// </summary>
        public static void FadeTo(this SpriteRenderer renderer, Color color,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(renderer, color, time, delay, ease, ignoreTimeScale); }


        public static void FadeTo(this SpriteRenderer renderer, float colorAlpha,
            float time, bool ease, float delay = 0, bool ignoreTimeScale = false)
        { FadeTo(renderer, colorAlpha, time, delay, ease, ignoreTimeScale); }

        public static void FadeTo(this SpriteRenderer renderer, float alpha,
            float time = .3f, float delay = 0, bool ease = true, bool ignoreTimeScale = false)
        { FadeManager.Instance.Fade(renderer, alpha, time, delay, ease, ignoreTimeScale); }

    }
}
