/*
 * Builds a ring-segment mesh and assigns it to the attached MeshFilter. Awake creates one Mesh and
 * caches the renderer's shared material, so Generate must run after it. Generate clears that mesh
 * and adds one strip of quads per angle range, spanning radius minD to maxD, with directions from
 * ToVectorRot on axis y. Inner vertices are opaque white and outer ones transparent white, and
 * both radii are then written to the material as _MinD and _MaxD.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class DiskGenerator : MoreBehaviour
    {
        MeshFilter mf;
        Mesh m;

        Material mat;
        private void Awake()
        {
            mf = GetComponent<MeshFilter>();
            m = new Mesh();
            m.name = "disk";
            mf.mesh = m;
            MeshRenderer rend = GetComponent<MeshRenderer>();
            mat = rend.sharedMaterial;
        }

        public void Generate(float minD, float maxD, int degreestep, List<Vector2Int> ranges)
        {
            m.Clear();
            DirectionAxis axis = DirectionAxis.y;
            Color c = new Color(1, 1, 1, 1);
            Color c2 = new Color(1, 1, 1, 0);

            List<Vector3> poses = new List<Vector3>();
            List<int> tris = new List<int>();
            List<Color> colors = new List<Color>();

            foreach (Vector2Int range in ranges)
            {


                // The endpoints are sorted, so a range given as (90, 10) builds the same strip as
                // (10, 90).
                int min = maths.Min(range.x, range.y);
                int max = maths.Max(range.x, range.y);
                float currentAngle = min;
                poses.Add(currentAngle.ToVectorRot(axis) * minD);
                colors.Add(c);
                poses.Add(currentAngle.ToVectorRot(axis) * maxD);
                colors.Add(c2);
                // The do-while emits at least one quad even when min equals max, and the last step
                // is clamped to max: min 0, max 25 and step 10 give angles 0, 10, 20, 25.
                do
                {
                    float angle = maths.Min(currentAngle + degreestep, max);
                    poses.Add(angle.ToVectorRot(axis) * minD);
                    colors.Add(c);
                    poses.Add(angle.ToVectorRot(axis) * maxD);
                    colors.Add(c2);
                    // With count n, the indices n-4 and n-3 are the previous inner and outer
                    // vertices and n-2 and n-1 the new pair, giving two triangles per quad.
                    int count = poses.Count;
                    tris.AddRange(new int[] {
                       count-3, count-4, count-2,
                       count-2, count-3, count-1
                   });
                    currentAngle = angle;
                } while (currentAngle < max);
            }


            m.SetVertices(poses);
            m.SetTriangles(tris, 0);
            m.SetColors(colors);
            m.RecalculateBounds();

            try
            {
                mat.SetFloat("_MinD", minD);
                mat.SetFloat("_MaxD", maxD);
            }
            catch (System.Exception)
            {
            }


        }
    }
}
