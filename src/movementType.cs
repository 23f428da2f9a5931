/// <summary>
/// How an Enemy moves while it is not provoked: it keeps its place, or patrols between its start
/// and PointToGo.
/// </summary>
public enum movementType {
	Idle,
	MovingBetweenPoints
}
