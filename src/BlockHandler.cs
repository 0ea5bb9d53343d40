/*
 * Shows or hides the detail renderers under a block according to its distance from the player, and
 * lets other code switch those details, light effects and lightmap indices directly. Init caches
 * every child renderer, inactive ones included, and must run before Update or the other methods,
 * which iterate that cache. The distance check and the detail toggle both leave renderers tagged
 * ENV_BASIC untouched.
 */
using UnityEngine;

[System.Serializable]
public class BlockHandler : MonoBehaviour
{
	#region Instance variables

	public int blockType = -1;
	public int blockDir = -1;
	public bool recycle;
	public Transform blockTransform;
	public MeshRenderer blockRenderer;
	public Transform playerTransform;

	/// <summary>
	/// Starts at the 2 s threshold, so the first unpaused frame already runs a distance check, and
	/// later checks follow every 2 s.
	/// </summary>
	public float distTimer = 2.0f;
	   
	private Component[] objectsRendererList;

	#endregion

	#region Functions

	public void Init()
	{
		blockTransform = transform;
		
		if(renderer != null)
			blockRenderer = (MeshRenderer)renderer;
	
		objectsRendererList = blockTransform.GetComponentsInChildren(typeof(Renderer), true);
	}
	
	void Update()
	{
		if(LoopHandler.gameInPause)
			return;

		float deltaTime = Time.deltaTime;
		if(deltaTime > 0.0625f) deltaTime = 0.0625f;

		distTimer += deltaTime;
		if((distTimer >= 2.0f) && (playerTransform != null))
		{
			Renderer r = null;

			distTimer = 0;

			float dist = Vector3.Distance(playerTransform.position, blockTransform.position);
			// Within 180 units, hidden details are shown again, except light effects during the
			// day. Beyond that range, all non-basic renderers are hidden.
			if(dist < 180)
			{
				foreach(Renderer childRenderer in objectsRendererList)
				{
					r = childRenderer;

					if(!r.enabled && !r.CompareTag(StageHandler.ENV_BASIC))
					{
						if(r.CompareTag(StageHandler.LIGHT_FX) && (StageHandler.envTime == StageHandler.ENV_DAY))
							;
						else
							r.enabled = true;
					}
				}
			}
			else
			{
				foreach(Renderer childRenderer in objectsRendererList)
				{
					r = childRenderer;

					if(r.enabled && !r.CompareTag(StageHandler.ENV_BASIC))
						r.enabled = false;
				}		
			}
		}
	}

	public void EnableBlockDetails(bool b)
	{
		foreach(Renderer childRenderer in objectsRendererList)
		{
			if(!childRenderer.CompareTag(StageHandler.ENV_BASIC))
				childRenderer.enabled = b;
		}
	}

	public void EnableLightsFx(bool b)
	{
		foreach(Renderer childRenderer in objectsRendererList)
		{
			if(childRenderer.CompareTag(StageHandler.LIGHT_OBJECT))
			{
				// Searches the tagged renderer's own subtree, itself included, for light-effect
				// renderers.
				Component[] lightFxObjectsList = childRenderer.GetComponentsInChildren(typeof(Renderer), true);
				foreach(Renderer lightFx in lightFxObjectsList)
				{
					if(lightFx.CompareTag(StageHandler.LIGHT_FX))
						lightFx.enabled = b;
				}
			}		
		}
	}

	public void SetLightmapIndex(int index)
	{
		foreach(Renderer childRenderer in objectsRendererList)
		{
			childRenderer.renderer.lightmapIndex = index;
		}		
	}

	public void SetLightmapIndexByName(string name, int index)
	{
		// Scans all transforms at call time rather than using the cache. Every object with the
		// given name matches, and the whole subtree of each match gets the index.
		Component[] objectsTransformList = blockTransform.GetComponentsInChildren(typeof(Transform), true);
		foreach(Transform objectTransform in objectsTransformList)
		{
			if(objectTransform.gameObject.name == name)
			{
				Component[] objectsRendererList = objectTransform.GetComponentsInChildren(typeof(Renderer), true);
				foreach(Renderer childRenderer in objectsRendererList)
				{
					childRenderer.renderer.lightmapIndex = index;
				}					
			}
		}				
	}
	
	#endregion
}
