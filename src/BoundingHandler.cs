/*
 * A trigger that sets the linked enemy's subState to EnemyHandler.RUN when a collider on the
 * StageHandler.PLAYER layer enters and boundingType equals TYPE_UP, which is 0 by default.
 */
using UnityEngine;

[System.Serializable]
public class BoundingHandler : MonoBehaviour 
{
	public static int TYPE_UP;

	public int boundingType;

	public Transform objectTransform;
	public Transform parentTransform;

	public EnemyHandler enemyScript;

	public virtual void InitElement()
	{
	}

	public void Start () 
	{
		objectTransform = transform;
		parentTransform = transform.parent;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		int objLayer = other.gameObject.layer;
		if (objLayer == StageHandler.PLAYER)
		{
			if(boundingType == TYPE_UP)
				enemyScript.subState = EnemyHandler.RUN;
		}
	}
}
