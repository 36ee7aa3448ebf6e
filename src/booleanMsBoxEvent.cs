/*
 * Callback of the message box "don't show next time" toggle, given its value.
 */
public delegate void booleanMsBoxEvent(bool value);
