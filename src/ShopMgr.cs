/// <summary>
/// Opens the shop from the level scene, the same way the menus open it.
/// </summary>
public class ShopMgr
{
    public static readonly ShopMgr instance = new ShopMgr();

    ShopMgr()
    {
    }

    public void ShowPanel()
    {
        UIManager.CreatePanel<ShopPanel>(true);
    }
}
