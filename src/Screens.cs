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
		// A car earned in the store is shown once; otherwise the current car.
		int carId = MySingleton<Manager>.Instance.carUnlockedId != -1 ? MySingleton<Manager>.Instance.carUnlockedId : MySingleton<Manager>.Instance.indexCurrentCar;
		MySingleton<Manager>.Instance.carUnlockedId = -1;
		currentCar = GameLogic.SpawnCar(carId, transform);
	}
}

/// <summary>
/// The road's logic.
/// </summary>
public class GameLogic : MonoBehaviour
{
	private const int WORKSHOP_LEVEL = 3;

	public GameObject checkPointPrefab;

	/// <summary>
	/// Spawns the current car here, or back from the workshop at its spawn point with the
	/// checkpoint stored on the way in.
	/// </summary>
	void Awake()
	{
		MySingleton<Manager>.Instance.gameLogic = this;
		Transform place = transform;
		if (MySingleton<Manager>.Instance.returningFromWorkshop)
		{
			place = FindObjectOfType<WorkshopDoorLogic>().spawnPoint;
			if (MySingleton<Manager>.Instance.gameMode == Manager.GameMode.Checkpoint)
			{
				checkPointPrefab.GetComponent<CheckpointLogic>().actualIndex = MySingleton<Manager>.Instance.currentCheckPoint;
			}
			MySingleton<Manager>.Instance.returningFromWorkshop = false;
		}
		SpawnCar(MySingleton<Manager>.Instance.indexCurrentCar, place);
	}

	/// <summary>
	/// Spawns the car of that id at the place, its body and LOD meshes in its saved colour.
	/// </summary>
	public static GameObject SpawnCar(int id, Transform place)
	{
		InfoCar infoCar = MySingleton<Manager>.Instance.carsInfoPrefabs[MySingleton<Manager>.Instance.GetIndexArrayPosFromId(id)];
		GameObject car = (GameObject)Instantiate(Resources.Load(infoCar.idName), place.position, place.rotation);
		Color color = SettingsManager.GetCarColor(infoCar.id, infoCar.defaultColor);
		CarVisuals carVisuals = car.GetComponent<CarVisuals>();
		carVisuals.Body.renderer.material.color = color;
		foreach (Renderer lod in carVisuals.paintableLODMesh)
		{
			lod.material.color = color;
		}
		return car;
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
