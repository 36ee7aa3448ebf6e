/*
 * Buttons of a message box: OK alone, or OK and Cancel.
 */
public enum MsBoxButtonsType
{
	OK,
	OK_CANCEL
}
