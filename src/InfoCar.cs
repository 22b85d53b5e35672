using UnityEngine;

/// <summary>
/// A car's data; whether it is bought is kept in the settings under "keyCar" + id.
/// </summary>
public class InfoCar : MonoBehaviour
{
	public enum PurchasablePack
	{
		none,
		pack1,
		pack2,
		pack3,
		pack4
	}

	public int id;
	public string idName;
	public string iconName;
	public PurchasablePack purchasablePack;
	public bool purchasable;
	public bool paintable;
	public Color defaultColor;

	public bool isBought
	{
		get { return SettingsManager.IsCarBought("keyCar" + id); }
		set { SettingsManager.SetCarBought("keyCar" + id, value); }
	}

	public void Initialize(InfoCar info)
	{
		id = info.id;
		idName = info.idName;
		iconName = info.iconName;
		purchasablePack = info.purchasablePack;
		purchasable = info.purchasable;
		paintable = info.paintable;
		defaultColor = info.defaultColor;
	}
}
