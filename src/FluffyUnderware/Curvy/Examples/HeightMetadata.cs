/*
 * Holds a 0 to 1 height on a spline control point and blends it linearly with a neighbouring
 * point's height, so a height can be read anywhere along the spline.
 */
using UnityEngine;
using FluffyUnderware.DevTools;

namespace FluffyUnderware.Curvy.Examples
{
    public class HeightMetadata : CurvyMetadataBase, ICurvyInterpolatableMetadata<float>
    {
        #region ### Serialized Fields ###
        [SerializeField]
        [RangeEx(0, 1, Slider = true)]
        private float m_Height;
        #endregion

        #region ### Public Properties ###
        public object Value { get { return m_Height; } }
        #endregion

        #region ### Public Interface ###
        public object InterpolateObject(ICurvyMetadata b, float f)
        {
            HeightMetadata md = b as HeightMetadata;
            // If b is not a HeightMetadata, this point's own height is returned unchanged. For
            // example, heights 0.2 and 0.8 at f = 0.5 give 0.5.
            return md ? (object)Mathf.Lerp((float)Value, (float)md.Value, f) : Value;
        }

        public float Interpolate(ICurvyMetadata b, float f)
        {
            return (float)InterpolateObject(b, f);
        }
        #endregion
    }
}
