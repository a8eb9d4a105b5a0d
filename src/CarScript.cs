/*
 * Applies a car's saved customisation and upgrade levels, read from PlayerPrefs keys built from
 * carIndex, to its meshes and its RCC_CarControllerV3. Awake snapshots the controller's base max
 * speed, high-speed steer angle and brake. Start gathers and name-sorts the part variants under
 * each part parent and reads the three upgrade levels. PrepareCar then shows one variant per part,
 * swaps the body material and blends each stat from its base toward the upgrade ceiling; Start
 * starts it only after every array is filled.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class CarScript : MonoBehaviour
{

public GameObject body;
/// <summary>
/// Body materials indexed by the saved PAINT value, which must be a valid index into this array.
/// </summary>
public Material[] colors;
/// <summary>
/// Parents whose children are the interchangeable variants of each part; a child's position after
/// name sorting is the index stored in PlayerPrefs.
/// </summary>
public GameObject spoiler;
public GameObject hood;
public GameObject neon;
public GameObject tyreFL;
public GameObject tyreFR;
public GameObject tyreRL;
public GameObject tyreRR;
/// <summary>
/// Part of every PlayerPrefs key read here, e.g. carIndex 2 reads CAR2SPOILER, so each car keeps
/// its own settings.
/// </summary>
public int carIndex;


private GameObject[] spoilers;
private GameObject[] hoods;
private GameObject[] neons;
private GameObject[] tyresFL;
private GameObject[] tyresFR;
private GameObject[] tyresRL;
private GameObject[] tyresRR;
/// <summary>
/// Base stats captured in Awake; upgrades always lerp from these, so running PrepareCar again does
/// not stack on earlier upgrades.
/// </summary>
private float defMaxSpeed;
private float defHandling;
private float defMaxBrake;
/// <summary>
/// Upgrade levels, 0 when never saved because PlayerPrefs.GetInt returns 0 for a missing key.
/// </summary>
private int _speedLevel;
private int _handlingLevel;
private int _brakeLevel;

private RCC_CarControllerV3 carController;
/// <summary>
/// Stat values reached at upgrade level 5.
/// </summary>
public float maxUpgradeSpeed;
public float maxUpgradeHandling;
public float maxUpgradeBrake;



/// <summary>
/// Runs before Start, so the base values are read before PrepareCar overwrites the controller's
/// fields.
/// </summary>
void Awake()
	{
	carController = GetComponent<RCC_CarControllerV3>();
	defMaxSpeed = carController.maxspeed;
	defHandling = carController.highspeedsteerAngle;
	defMaxBrake = carController.brake;
	}

void Start()
	{
	tyresFL = new GameObject[tyreFL.transform.childCount];
	tyresFR = new GameObject[tyreFR.transform.childCount];
	tyresRR = new GameObject[tyreRR.transform.childCount];
	tyresRL = new GameObject[tyreRL.transform.childCount];
	spoilers = new GameObject[spoiler.transform.childCount];
	hoods = new GameObject[hood.transform.childCount];
	neons = new GameObject[neon.transform.childCount];
    // Copies the first ten children of each parent, so every parent needs at least ten children or
    // GetChild throws.
    for (int i = 0; i <10; i++)
		{
		tyresFL[i] = tyreFL.transform.GetChild(i).gameObject;
		tyresFR[i] = tyreFR.transform.GetChild(i).gameObject;
		tyresRL[i] = tyreRL.transform.GetChild(i).gameObject;
		tyresRR[i] = tyreRR.transform.GetChild(i).gameObject;
		spoilers[i] = spoiler.transform.GetChild(i).gameObject;
		hoods[i] = hood.transform.GetChild(i).gameObject;
		neons[i] = neon.transform.GetChild(i).gameObject;
		}

	// Sorting by name makes the saved index follow names rather than hierarchy order; the
	// comparison is textual, so "Rim10" sorts before "Rim2".
	tyresFL = tyresFL.OrderBy(go=>go.name).ToArray();
	tyresFR = tyresFR.OrderBy(go=>go.name).ToArray();
	tyresRL = tyresRL.OrderBy(go=>go.name).ToArray();
	tyresRR = tyresRR.OrderBy(go=>go.name).ToArray();
	spoilers = spoilers.OrderBy(go=>go.name).ToArray();
	hoods = hoods.OrderBy(go=>go.name).ToArray();
	neons = neons.OrderBy(go=>go.name).ToArray();

	_speedLevel = PlayerPrefs.GetInt("CAR"+carIndex+"SPEEDLEVEL");
	_handlingLevel = PlayerPrefs.GetInt("CAR"+carIndex+"HANDLINGLEVEL");
	_brakeLevel = PlayerPrefs.GetInt("CAR"+carIndex+"BRAKELEVEL");


	StartCoroutine(PrepareCar());
	}

void Update()
{

}

IEnumerator PrepareCar()
	{
    // Hides every variant first so only the saved choice stays visible.
    for (int i = 0; i <10; i++)
		{
    		spoilers[i].SetActive(false );
    		hoods[i].SetActive(false );
    		neons[i].SetActive(false );
    		tyresFL[i].SetActive(false );
    		tyresFR[i].SetActive(false );
    		tyresRL[i].SetActive(false );
    		tyresRR[i].SetActive(false );
		}
	if(PlayerPrefs.HasKey("CAR"+carIndex+"SPOILER"))
		{
		spoilers[PlayerPrefs.GetInt("CAR"+carIndex+"SPOILER")].SetActive(true);
		}

	if(PlayerPrefs.HasKey("CAR"+carIndex+"HOOD"))
		{
		hoods[PlayerPrefs.GetInt("CAR"+carIndex+"HOOD")].SetActive(true);
		}

	if(PlayerPrefs.HasKey("CAR"+carIndex+"NEON"))
		{
		neons[PlayerPrefs.GetInt("CAR"+carIndex+"NEON")].SetActive(true);
		}

	// Without a saved RIM, variant 0 is shown on all four wheels so each wheel still shows one
	// variant.
	if(PlayerPrefs.HasKey("CAR"+carIndex+"RIM"))
		{
		tyresFL[PlayerPrefs.GetInt("CAR"+carIndex+"RIM")].SetActive(true);
		tyresFR[PlayerPrefs.GetInt("CAR"+carIndex+"RIM")].SetActive(true);
		tyresRL[PlayerPrefs.GetInt("CAR"+carIndex+"RIM")].SetActive(true);
		tyresRR[PlayerPrefs.GetInt("CAR"+carIndex+"RIM")].SetActive(true);
		}
	else
		{
		tyresFL[0].SetActive(true);
		tyresFR[0].SetActive(true);
		tyresRL[0].SetActive(true);
		tyresRR[0].SetActive(true);
		}

	if(PlayerPrefs.HasKey("CAR"+carIndex+"PAINT"))
		{
		body.GetComponent<MeshRenderer>().material = colors[PlayerPrefs.GetInt("CAR"+carIndex+"PAINT")];
		}

	// t = level / 5, so level 0 keeps the base value and level 5 reaches the ceiling; Mathf.Lerp
	// clamps t, so levels above 5 act as 5. Example: base 200, ceiling 260, level 2 gives 200 + 60
	// × 0.4 = 224.
	carController.maxspeed = Mathf.Lerp(defMaxSpeed, maxUpgradeSpeed, _speedLevel/5f);
	carController.highspeedsteerAngle = Mathf.Lerp(defHandling, maxUpgradeHandling, _handlingLevel/5f);
	carController.brake = Mathf.Lerp(defMaxBrake, maxUpgradeBrake, _brakeLevel/5f);

	// All the work above runs in the coroutine's first step; this yield only ends it.
	yield return null;
	}
}
