/// <summary>
/// Process-wide singleton holding the selected level number, which survives scene loads.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();
    public int selected_Level;
}
