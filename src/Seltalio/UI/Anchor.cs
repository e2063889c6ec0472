/*
 * Each frame, in the editor as well as in play mode, sets this object's local position to a
 * container's local position plus a fixed offset, writing only when the value differs.
 */
using UnityEngine;

namespace Seltalio.UI
{
	[ExecuteInEditMode]
	[AddComponentMenu("Seltalio/Anchor")]
	public class Anchor : MonoBehaviour
	{
		public Transform container;

		public Vector3 localOffset = Vector3.zero;

		public bool runOnce;

		private Transform _trans;

		private void Start()
		{
			if (this._trans == null) {
				this._trans = base.transform;
			}
		}

		private void Update()
		{
			if (this.container == null) {
				return;
			}
			Vector3 vector = Vector3.zero;
			vector = this.container.localPosition + this.localOffset;
			if (this._trans.localPosition != vector) {
				this._trans.localPosition = vector;
			}
			// runOnce stops updates only in play mode, so in the editor the position keeps
			// tracking.
			if (this.runOnce && Application.isPlaying) {
				base.enabled = false;
			}
		}
	}
}
