/*
 * Options of the animation coroutines, combined as flags: NULL keeps values as they are, FLOOR and
 * CEIL round them down or up (AnimationUtils.roundToIntCondition).
 */
[System.Flags]
public enum CoroutineParam
{
	NULL = 0,
	FLOOR = 1,
	CEIL = 2
}
