/*
 * A spline controller that lifts its object by the HeightMetadata value interpolated at its
 * current position, scaled by MaxHeight. It applies the lift after initialisation and after each
 * update.
 */
using UnityEngine;
using FluffyUnderware.DevTools;

namespace FluffyUnderware.Curvy.Examples
{
	public class MetaDataController : Controllers.SplineController
	{
		#region ### Serialized Fields ###
		[Section("MetaController",Sort=0)]
		[RangeEx(0,30)]
		[SerializeField]
		private float m_MaxHeight = 5;
		#endregion

		#region ### Public Properties ###
		/// <summary>
		/// The maximum height the object should be at
		/// </summary>
		public float MaxHeight
		{
			get { return m_MaxHeight; }
			set {
				if (m_MaxHeight != value)
				{
					m_MaxHeight = value;
				}
			}
		}
		#endregion

		#region ### Private Methods ###
		protected override void UserAfterInit()
		{
			setHeight();
		}
	
		protected override void UserAfterUpdate()
		{
			setHeight();
		}
			
		private void setHeight()
		{
		
			float _height = Spline.InterpolateMetadata<HeightMetadata, float>(RelativePosition);

			// The lift is along local Y. For example, a height of 0.5 with MaxHeight 5 moves the
			// object 2.5 units.
			transform.Translate(0, _height * MaxHeight, 0, Space.Self);
		}
		#endregion
	}
}
