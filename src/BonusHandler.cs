using UnityEngine;

[System.Serializable]
public class BonusHandler : MonoBehaviour
{
	[System.NonSerialized] public static int NONE = -1;

	// Bonus types, set on each prefab in type.
	[System.NonSerialized] public static int TYPE_COIN_01 = 0;
	[System.NonSerialized] public static int TYPE_COIN_02 = 1;
	[System.NonSerialized] public static int TYPE_COIN_03 = 2;
	[System.NonSerialized] public static int TYPE_COIN_04 = 3;
	[System.NonSerialized] public static int TYPE_COIN_05 = 4;
	[System.NonSerialized] public static int TYPE_STAR = 5;
	[System.NonSerialized] public static int TYPE_MAGNET = 6;
	[System.NonSerialized] public static int TYPE_WPN_GUN = 7;
	[System.NonSerialized] public static int TYPE_WPN_MACHINEGUN = 8;
	[System.NonSerialized] public static int TYPE_WPN_PLASMAGUN = 9;
	[System.NonSerialized] public static int TYPE_WPN_BAZOOKA = 10;
	[System.NonSerialized] public static int TYPE_WPN_FLAMETHROWER = 11;

	/// <summary>
	/// Coins a coin is worth, by coin type. ElementsGenerator rolls the higher kinds more rarely,
	/// so each kind is worth more than the one before.
	/// </summary>
	[System.NonSerialized] public static int[] COIN_VALUES = {1, 2, 5, 10, 20};

	/// <summary>
	/// While the magnet is on, coins within MAGNET_RADIUS of the player close MAGNET_PULL times
	/// their distance to it per second, so they reach the player before it passes them.
	/// </summary>
	[System.NonSerialized] public static float MAGNET_RADIUS = 12f;
	[System.NonSerialized] public static float MAGNET_PULL = 10f;

	public bool isFree = true;
	public int type = NONE;
	public bool isVisible;

	private Transform objectTransform;

	/// <summary>
	/// Each bonus starts out freed and waits in the pool until the generator calls InitElement. One
	/// placed before its Start stays placed.
	/// </summary>
	public void Start()
	{
		objectTransform = transform;
		if (isFree)
			FreeElement();
	}

	public void FreeElement()
	{
		isFree = true;
		isVisible = false;
		gameObject.SetActive(false);
	}

	public void InitElement(Vector3 pos, Vector3 eulerAngles)
	{
		isFree = false;
		isVisible = false;

		if (objectTransform == null)
			objectTransform = transform;
		objectTransform.position = pos;
		objectTransform.localEulerAngles = eulerAngles;

		gameObject.SetActive(true);
	}

	public void Update()
	{
		if (LoopHandler.gameInPause)
			return;

		float t = Time.deltaTime;
		if (t > 0.0625f)
			t = 0.0625f;

		if (PlayerHandler.enableMagnet && type >= TYPE_COIN_01 && type <= TYPE_COIN_05 &&
		    PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.objectTransform != null)
		{
			Vector3 playerPos = PlayerHandler.objectTransform.position;
			if (Vector3.Distance(objectTransform.position, playerPos) <= MAGNET_RADIUS)
				objectTransform.position = Vector3.Lerp(objectTransform.position, playerPos, Mathf.Clamp(t * MAGNET_PULL, 0, 1));
		}
	}

	public void OnBecameVisible()
	{
		if (!isVisible)
			isVisible = true;
	}

	public void OnBecameInvisible()
	{
		if (isVisible)
			FreeElement();
	}

	public void OnTriggerEnter(Collider other)
	{
		if (isFree || other.gameObject.layer != StageHandler.PLAYER || PlayerHandler.state != PlayerHandler.LIVE)
			return;

		if (type >= TYPE_COIN_01 && type <= TYPE_COIN_05)
		{
			ScoreHandler.coinsCollectedCount += COIN_VALUES[type];
			AudioManager.PlaySoundFX(AudioManager.BONUS_COIN);
		}
		else if (type == TYPE_STAR)
		{
			ScoreHandler.starsPickedCount++;
			AudioManager.PlaySoundFX(AudioManager.BONUS_STAR);
		}
		else if (type == TYPE_MAGNET)
		{
			// The magnet starts from the beginning of its time. A pick-up while it is on extends
			// nothing, as PlayerHandler reads its duration only when the shell appears.
			if (!PlayerHandler.enableMagnet)
			{
				PlayerHandler.magnetTimer = 0;
				PlayerHandler.enableMagnet = true;
			}
			AudioManager.PlaySoundFX(AudioManager.BONUS_MAGNET);
		}
		else if (type == TYPE_WPN_GUN)
		{
			// The gun bonus only drops while the gun is armed, and refills it.
			PlayerHandler.currentGunShoots = PlayerHandler.maxGunShoots;
			AudioManager.PlaySoundFX(AudioManager.BONUS_WEAPON);
		}
		else if (type >= TYPE_WPN_MACHINEGUN && type <= TYPE_WPN_FLAMETHROWER)
		{
			// One weapon is armed at a time; PlayerHandler swaps the models from these flags.
			PlayerHandler.gunEnabled = false;
			PlayerHandler.machinegunEnabled = type == TYPE_WPN_MACHINEGUN;
			PlayerHandler.plasmagunEnabled = type == TYPE_WPN_PLASMAGUN;
			PlayerHandler.bazookaEnabled = type == TYPE_WPN_BAZOOKA;
			PlayerHandler.flamethrowerEnabled = type == TYPE_WPN_FLAMETHROWER;

			if (type == TYPE_WPN_MACHINEGUN)
				PlayerHandler.currentMachinegunShoots = PlayerHandler.maxMachinegunShoots;
			else if (type == TYPE_WPN_PLASMAGUN)
				PlayerHandler.currentPlasmagunShoots = PlayerHandler.maxPlasmagunShoots;
			else if (type == TYPE_WPN_BAZOOKA)
				PlayerHandler.currentBazookaShoots = PlayerHandler.maxBazookaShoots;
			else
				PlayerHandler.currentFlamethrowerShoots = PlayerHandler.maxFlamethrowerShoots;

			AudioManager.PlaySoundFX(AudioManager.BONUS_WEAPON);
		}

		FreeElement();
	}
}
