/*
 * Load hands SceneName to the scene manager, so SceneName must be set before it is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.UI
{
    public class LoadSceneController : MonoBehaviour
    {
        public string SceneName;


        public void Load()
        {
            SceneManager.LoadScene(SceneName);
        }
    }
}
