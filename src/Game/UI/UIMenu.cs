/*
 * Handles the main menu's buttons. A new game is started only after the player confirms; the saves
 * are then wiped, the loading panel opens, the scene load begins and the backgrounds are swapped.
 * Quitting either calls a static Java method or asks for confirmation first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
    public class UIMenu : MonoBehaviour
    {
        public MenuPanelManager PanelManager;
        public LoadSceneController SceneController;
        public Animator LoadingPanel;
        public GameObject Background1;
        public GameObject Background2;


        public void StartNewGame()
        {
            // All the work runs in the confirm callback; the decline callback is null, so
            // declining changes nothing.
            UniversalYesNoPanel.Instance.DisplayOffer("新的游戏", "要开始新的游戏吗？ 之前的所有游戏进度将被删除。", () =>
            {
                // - Clear previous data for new game.
                PanelManager.ResetSaves();

                // - Transition to loading.
                PanelManager.OpenPanel(LoadingPanel);
                SceneController.Load();
                Background1.SetActive(false);
                Background2.SetActive(true);
            }, null, false);
        }
        public void CloseApplication()
        {
            Debug.LogError("UIMenu - CloseApplication - base.name = " + base.name);
            // AndroidJavaClass reaches Java through the Android player, so this path targets
            // Android builds.
            new AndroidJavaClass("com.google.stick.StickUtil").CallStatic("onGameExit");
        }
        public void LocalCloseApp()
        {
            UniversalYesNoPanel.Instance.DisplayOffer("你确定要退出吗？", () =>
            {
                PanelManager.ExitApplication();
            });
        }

    }
}
