/*
 * Wipes all saved prefs, shows an animated panel by activating it and setting its Open flag, or
 * quits the application.
 */
using UnityEngine;

namespace Game.UI
{
    public class MenuPanelManager : MonoBehaviour
    {
        public void ResetSaves()
        {
            PlayerPrefs.DeleteAll();
        }
        public void OpenPanel(Animator panel)
        {
            panel.gameObject.SetActive(true);
            panel.SetBool("Open", true);
        }
        public void ExitApplication()
        {
            Application.Quit();
        }
    }
}
