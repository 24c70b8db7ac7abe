/*
 * Direction of a MenuTransitionManager screen change; DONE while no transition runs.
 */
public enum MenuTransitionType
{
	FORWARD,
	BACKWARD,
	DONE
}
