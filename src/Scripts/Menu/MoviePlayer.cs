/*
 * Loads the scene at build index 1 as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoviePlayer : MonoBehaviour
{

    public string movie;

    void Start()
    {
        
        SceneManager.LoadScene(1);
    }

}
