/// <summary>
/// Hands out the game's services: the in-app purchases and the ads.
/// </summary>
public class Game
{
    public static Game Instance = new Game();

    public IAPManager IAPManager { get { return IAPManager.Instance; } }

    public AdManager AdManager { get { return AdManager.Instance; } }
}
