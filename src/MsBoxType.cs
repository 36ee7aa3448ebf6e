/*
 * Kind of a message box: an information, a question to answer, or an error.
 */
public enum MsBoxType
{
	INFO,
	QUESTION,
	ERROR
}
