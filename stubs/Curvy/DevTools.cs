// Small replacement of the Curvy spline package, written for this project.
using System;

namespace FluffyUnderware.DevTools
{
    /// <summary>
    /// This attribute only stores its arguments; Curvy's own attribute also drives how the field is
    /// drawn in Unity's inspector.
    /// </summary>
    public class RangeExAttribute : Attribute
    {
        public readonly float Min, Max;
        public bool Slider { get; set; }
        public RangeExAttribute(float min, float max) { Min = min; Max = max; }
    }

    public class SectionAttribute : Attribute
    {
        public readonly string Name;
        public int Sort { get; set; }
        public SectionAttribute(string name) { Name = name; }
    }
}

namespace FluffyUnderware.DevTools.Extensions
{
    internal static class Placeholder
    {
    }
}
