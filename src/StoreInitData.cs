/// <summary>
/// What the next store opening shows; the store clears each request once handled.
/// </summary>
public class StoreInitData
{
	public string titleInfo;
	public string textInfo;
	public bool InfoStore;
	public bool storeDailyRewards;
	public bool packStoreFromPause;
	public bool storeFromCarPacks;
	public InfoCar.PurchasablePack packID = InfoCar.PurchasablePack.none;
	public InfoPack pack;
	public int lastSceneLoaded;
}
