/*
 * Control point metadata holding one junction flag, which Toggle flips.
 */
using FluffyUnderware.DevTools;
using UnityEngine;

namespace FluffyUnderware.Curvy.Examples
{
    public class MDJunctionControl : CurvyMetadataBase, ICurvyMetadata
    {
        public bool UseJunction = false;

        public void Toggle()
        {
            UseJunction = !UseJunction;
        }
    }
}
