//How an enemy moves while it is not active
public enum movementType {
	Standing,
	MovingBetweenPoints
}
