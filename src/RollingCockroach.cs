/*
 * When a roll touches this object while it is rolling and the roll's charge particles play, spawns
 * the death effect and destroys itself.
 */
using Assets.Scripts.Surfaces;
using UnityEngine;

public class RollingCockroach : RollingObject
{
	public GameObject deadModel;
	public GameObject acitveModel;
	public GameObject fxDeadPrefab;	

	void Awake()
	{
    }
	
	public override void OnTouch(Roll roll)
	{
		if( IsRollNow && roll.ChargeParticle.isPlaying )
		{		
			Instantiate( fxDeadPrefab, transform.position, transform.rotation );
			
			Destroy( gameObject );
		}		
	}
}
