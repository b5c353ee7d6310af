/*
 * Fills the child Text with the LocalizationManager word for Key at start; RefreshString can be
 * called again to re-read it.
 */
using UnityEngine;

namespace GUI
{
    public class LocaleString : MonoBehaviour
    {
        public string Key;

        void Start()
        {
            RefreshString();
        }

        public void RefreshString()
        {
            GetComponentInChildren<UnityEngine.UI.Text>()
                .text = LocalizationManager.instance.GetWord(Key);
        }
    }
}
