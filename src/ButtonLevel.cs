/*
 * Purchase button for one unlockable item saved under the key Name. It stays clickable only while
 * the GameController's score covers price, and opens a shared confirm panel whose OK button then
 * runs this button's Buy. After a purchase the parent button becomes usable and this button hides
 * itself, and in the level scene the skin, vehicle and props badges are recounted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour {
    public string Name = "level";
    public int price;
    private Button ok;
    private GameObject _panel;
    private BuyLevel _mMenu;
    private GameController _gController;
    private int totalScore;
    private Button _btn;
    private Text _txt;
    private int state;
    private Color _col1 = new Color(0f,0f,0f,1f);
    private Color _col2 = new Color(0,1,0f,1);
    private Button _parentButton;
    private bool purchased;
    private Animator _anim;
    public bool _btnSkin;

    void Start () {
        _gController = FindObjectOfType<GameController>();
        _mMenu = FindObjectOfType<BuyLevel>();
        ok = _mMenu._okBuy;
        _panel = _mMenu._panelBuy;
        _btn = GetComponent<Button>();
        _txt = GetComponentInChildren<Text>();
        _anim = GetComponentInChildren<Animator>();
        _anim.enabled = false;
        // The parent button stays locked until the saved key reads 1.
        _parentButton = transform.parent.gameObject.GetComponent<Button>();
        _parentButton.interactable = false;

        if (_txt != null)
            _txt.text = "" + price + "";
        if(PlayerPrefs.HasKey(""+Name))
            state = PlayerPrefs.GetInt(""+Name);
        if (state == 1) {
            _parentButton.interactable = true;
            purchased = true;            
        }
	}

    void Update() {
        if (purchased == false)
        {
            // Buy compares against this cached copy, so it uses the score read in the most recent
            // Update.
            totalScore = _gController.totalScore;
            if (totalScore < price)
            {
                _btn.interactable = false;
                _anim.enabled = false;
            }
            else
            {
                _btn.interactable = true;
                _anim.enabled = true;
            }
        }
        else{
            // Also reached on the first frame after Start loads a saved purchase.
            gameObject.SetActive(false);
        }
    }
	
	public void ConfirmBuy () {
        _panel.SetActive(true);
        // The OK button is shared by every ButtonLevel, so runtime listeners left by an earlier
        // button are cleared first; Buy is added before the click sound, so it runs first.
        ok.onClick.RemoveAllListeners();
        ok.onClick.AddListener (() => { Buy(); });
        ok.onClick.AddListener(() => { _mMenu.PlayClickSound(); });
	}
	
    public void Buy() {
        if (totalScore >= price)
        {
            state = 1;
            purchased = true;
            _parentButton.interactable = true;
            // Example: a score of 500 and a price of 300 leave 200, which is saved before the item
            // key is set to 1.
            _gController.totalScore -= price;
            PlayerPrefs.SetInt("totalScore", _gController.totalScore);
            PlayerPrefs.SetInt("" + Name, state);
            gameObject.SetActive(false);
            _panel.SetActive(false);
            if (Application.loadedLevel == (int)SceneID.LEVEL)
            {
                FindObjectOfType<PushSkin>().RefreshPurchase();
                FindObjectOfType<PushVehicle>().RefreshPurchase();
                FindObjectOfType<PushProps>().RefreshPurchase();
            }
        }
	}
}
