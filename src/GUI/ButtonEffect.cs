/*
 * Shrinks the button's child text to 75% while it is pressed and restores full scale on release;
 * Start must find the child Text before either pointer method runs.
 */
using UnityEngine;

namespace GUI
{
    public class ButtonEffect : MonoBehaviour
    {
        RectTransform r_tform;
        UnityEngine.UI.Button button;

        void Start()
        {
            r_tform = GetComponentInChildren<UnityEngine.UI.Text>().rectTransform;
            button = GetComponent<UnityEngine.UI.Button>();
        }

        public void onPointerDown()
        {
            r_tform.localScale = Vector3.one * 0.75f;
        }

        public void onPointerUp()
        {
            r_tform.localScale = Vector3.one;
        }
    }
}
