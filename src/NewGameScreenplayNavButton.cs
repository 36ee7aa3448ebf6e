/// <summary>
/// Move scroll view up or down.
/// </summary>
public class NewGameScreenplayNavButton : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// <c>true</c> if this button is used to move the scroll view
    /// down. Otherwise it moves it up.
    /// </summary>
    public bool isDown = false;
}
