/*
 * A spline controller whose Speed is set each frame from the vertical input axis before the base
 * update moves it.
 */
using UnityEngine;
using FluffyUnderware.DevTools.Extensions;
using FluffyUnderware.DevTools;
using FluffyUnderware.Curvy.Controllers;

namespace FluffyUnderware.Curvy.Examples
{
	public class MotorController : SplineController
	{
		#region ### Serialized Fields ###

		[Section("Motor")]
		public float MaxSpeed = 30;
	
		#endregion

		#region ### Private Methods ###
		protected override void Update()
		{
			// For example, an axis value of -0.5 with MaxSpeed 30 gives a Speed of -15.
			Speed = Input.GetAxis("Vertical") * MaxSpeed;
			base.Update();
		}
		#endregion
	}
}
