using UnityEngine;

/// <summary>
/// The road's screen.
/// </summary>
public class GUIGameLogic : GUILogic
{
	private const int MENU_LEVEL = 1;

	public UIPanel pnCantPaint;

	void Awake()
	{
		MySingleton<Manager>.Instance.guiGameLogic = this;
	}

	public void ShowCantPaintPanel()
	{
		NGUITools.SetActive(pnCantPaint.gameObject, true);
	}

	public void BackToMenu()
	{
		Application.LoadLevel(MENU_LEVEL);
	}
}

/// <summary>
/// The menu's screen.
/// </summary>
public class GUIMenuLogic : GUILogic
{
	public bool openingPackStoreFromGaraje;
	public GameObject currentCar;

	void Awake()
	{
		MySingleton<Manager>.Instance.guiMenuLogic = this;
	}
}

/// <summary>
/// The road's logic.
/// </summary>
public class GameLogic : MonoBehaviour
{
	private const int WORKSHOP_LEVEL = 3;

	public GameObject checkPointPrefab;

	void Awake()
	{
		MySingleton<Manager>.Instance.gameLogic = this;
	}

	public void GoToWorkshop(InfoWorkshop workshop)
	{
		Application.LoadLevel(WORKSHOP_LEVEL);
	}
}

public class CheckpointLogic : MonoBehaviour
{
	public int actualIndex;
}

/// <summary>
/// Marks a workshop on the road.
/// </summary>
public class InfoWorkshop : MonoBehaviour
{
}

/// <summary>
/// The paintable parts of a car.
/// </summary>
public class CarVisuals : MonoBehaviour
{
	public GameObject Body;
	public Renderer[] paintableLODMesh;
}
