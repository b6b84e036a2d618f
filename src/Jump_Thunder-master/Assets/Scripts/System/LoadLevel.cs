/*
 * Loads the scene named by level when Escape is pressed; a null or blank name turns this off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    public string level;
    protected void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !string.IsNullOrWhiteSpace(level))
        {
            SceneManager.LoadScene(level);
        }
    }
}
