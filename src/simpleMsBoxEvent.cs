/*
 * Callback of a message box button (OK or Cancel).
 */
public delegate void simpleMsBoxEvent();
