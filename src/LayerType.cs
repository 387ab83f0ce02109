/// <summary>
/// Four UI layer kinds whose values rise from scene to notice.
/// </summary>
public enum LayerType
{
	Scene = 50,
	Panel = 200,
	Tips = 400,
	Notice = 1000
}
