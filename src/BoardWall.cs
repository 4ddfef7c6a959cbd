/// <summary>
/// A wall between board cells, handed to the WallDefinition hooks.
/// </summary>
public class BoardWall {
}
