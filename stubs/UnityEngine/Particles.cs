// Stand-in for Unity's particle emitter, written for this project from its callers; plain, does the work the scripts
// rely on. No particles are made: the object itself stands for its particles, and when it comes inside a
// CharacterController's capsule, OnParticleCollision is sent to it with that controller's object, and to the
// controller's object with it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		private List<CharacterController> inside = new List<CharacterController>();

		internal override void HostCloned(Component original)
		{
			inside = new List<CharacterController>();
		}

		internal override void HostFrame(float dt)
		{
			Vector3 p = transform.position;
			List<CharacterController> now = new List<CharacterController>();
			foreach (Object o in Object.FindObjectsOfType(typeof(CharacterController)))
			{
				CharacterController cc = (CharacterController)o;
				if (cc.enabled && cc.Contains(p)) now.Add(cc);
			}
			List<CharacterController> before = inside;
			inside = now;
			foreach (CharacterController cc in now)
			{
				if (before.Contains(cc)) continue;
				GameObject other = cc.gameObject;
				gameObject.SendMessage("OnParticleCollision", other, SendMessageOptions.DontRequireReceiver);
				if (other != null) other.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
