/*
 * A single yes/no dialog, published through the static Instance and hidden in Awake. DisplayOffer
 * fills the title, the text and both callbacks, then shows the panel. Yes and No hide it before
 * running their callback. An offer opened through WqDisplayOffer is the exception: its Yes leaves
 * the panel up and sets WqMenu.donotHidePanelOnYes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
    public class UniversalYesNoPanel : MonoBehaviour
    {
        public static UniversalYesNoPanel Instance;

        public Text Title;
        public Text Text;
        public GameObject NoButton;

        private Action onYes;
        private Action onNo;
        private bool keepOnYes;


        private void Awake()
        {
            Instance = this;
            gameObject.SetActive(false);
        }
        public void DisplayOffer(string title, string text, Action onYes, Action onNo, bool hideNo)
        {
            Title.text = title;
            Text.text = text;
            NoButton.SetActive(!hideNo);
            this.onYes = onYes;
            this.onNo = onNo;
            keepOnYes = false;
            gameObject.SetActive(true);
        }
        public void DisplayOffer(string text, Action onYes)
        {
            // The short form shows an empty title, has no No callback and leaves the No button
            // visible.
            DisplayOffer("", text, onYes, null, false);
        }
        public void WqDisplayOffer(string title, string text, Action onYes, Action onNo, bool hideNo)
        {
            DisplayOffer(title, text, onYes, onNo, hideNo);
            // - A reward-ad offer stays up after Yes until the plugin's answer hides it.
            keepOnYes = true;
        }
        public void Yes()
        {
            if (keepOnYes)
                WqMenu.donotHidePanelOnYes = true;
            else
                HidlPanelOnly();
            // Hiding comes before the callback, so a callback that opens a new offer keeps that
            // offer on screen.
            onYes?.Invoke();
        }
        public void No()
        {
            HidlPanelOnly();
            onNo?.Invoke();
        }
        public void HidlPanelOnly()
        {
            gameObject.SetActive(false);
        }
    }
}
