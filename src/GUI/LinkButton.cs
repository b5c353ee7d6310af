/*
 * Opens the URL set in the Inspector when clicked; the type field is not read here.
 */
using UnityEngine;

namespace GUI
{
    public class LinkButton : MonoBehaviour
    {
        public enum Types { LikeButton, FB_Button }
        public string URL;

        public Types type;

        void Awake()
        {
        }

        public void OnClick()
        {
            Application.OpenURL(URL);
        }
    }
}
