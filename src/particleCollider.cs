/*
 * When a particle collision involves an object tagged Player, passes the damage set by SetDamage
 * to its PlayerRelativeControl.Hit and pushes its rigidbody, if any, to the left.
 */
using UnityEngine;
[System.Serializable]
public class particleCollider : MonoBehaviour {
	
	private	int	damage;
	
	public virtual void OnParticleCollision ( GameObject other  ){
		if (other.tag == "Player"){
			other.GetComponent<PlayerRelativeControl>().Hit(damage);
			
			Rigidbody	body = other.rigidbody;
			if(body){
				Vector3 dir = (other.transform.position - transform.position);
				dir = dir.normalized;
				body.AddForce(Vector3.left*5);
			}
		}
	}
	
	//set damage
	public virtual void SetDamage ( int _val  ){		damage = _val;	}
}
