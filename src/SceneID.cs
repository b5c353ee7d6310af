/// <summary>
/// Scene indices: 0 preload, 1 menu, 2 level.
/// </summary>
public enum SceneID {
	PRELOAD,
	MENU,
	LEVEL
}
