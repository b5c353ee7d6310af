/*
 * Spawns one level prefab and one player prefab, chosen by indexes saved in PlayerPrefs. Before
 * spawning a new instance it destroys the previous one, and it writes the new index back so the
 * choice survives a restart. If no key is saved, Awake uses the inspector value. Pose buttons
 * respawn the current player and then step its PlayerPose.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour {
	public GameObject[] levels;
	public GameObject[] players;
	private GameObject _player;
	private GameObject _level;
	public int curLevel;
	public int curPlayer;
	public int curPose;

	// Use this for initialization
	void Start () {
	}

	void Awake () {
		if (PlayerPrefs.HasKey("curLevel")) curLevel = PlayerPrefs.GetInt("curLevel");
		AddLevel(curLevel);
		if (PlayerPrefs.HasKey("curPlayer")) curPlayer = PlayerPrefs.GetInt("curPlayer");
		AddPlayer(curPlayer);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// When rest is true, the pose is reset to 0 on the new instance and in PlayerPrefs. When it is
	/// false, the instance keeps the pose its PlayerPose read from PlayerPrefs in Awake, which runs
	/// during Instantiate.
	/// </summary>
	void CreatePlayer(int _count, bool rest) {
		if (_player!=null) Destroy(_player.gameObject);
		_player = Instantiate(players[_count]);
		_player.transform.position = new Vector3(-5.76f,7.6f,0);
		PlayerPrefs.SetInt("curPlayer", _count);
		curPlayer = PlayerPrefs.GetInt("curPlayer");
		if (rest) {
			_player.GetComponent<PlayerPose>().curPose = 0;
			PlayerPrefs.SetInt("curPose", 0);
		}
	}

	public void AddPlayer(int _count) {
		PlayerPrefs.SetInt("curPose", 0);
		CreatePlayer(_count, true);
	}

	public void BuySkin(int _count) {
		CreatePlayer(_count, false);
	}

	public void AddLevel(int _count) {
		if (_level!=null) Destroy(_level.gameObject);
		_level = Instantiate(levels[_count]);
		_level.transform.position = new Vector3(0,0,0);
		PlayerPrefs.SetInt("curLevel", _count);
	}

	/// <summary>
	/// Because the player is respawned first, the new instance reloads the saved pose, so
	/// ChangePose(1) steps from that value and saves the result.
	/// </summary>
	public void NextPose() {
		CreatePlayer(curPlayer, false);
		_player.GetComponent<PlayerPose>().ChangePose(1);
	}

	public void BackPose() {
		CreatePlayer(curPlayer, false);
		_player.GetComponent<PlayerPose>().ChangePose(-1);
	}

}
