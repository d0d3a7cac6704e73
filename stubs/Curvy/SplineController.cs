// Small replacement of the Curvy spline package, written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;
        public float Speed;
        public CurvySplineMoveEvent OnControlPointReached = new CurvySplineMoveEvent();
        private float mTF;
        private bool mInitialized;

        public float RelativePosition
        {
            get { return mTF; }
            set { mTF = Math.Clamp(value, 0f, 1f); }
        }

        protected virtual void Update()
        {
            if (!Spline)
                return;
            if (!mInitialized)
            {
                mInitialized = true;
                transform.position = Spline.Interpolate(mTF);
                UserAfterInit();
            }
            float distance = Speed * Time.deltaTime;
            // This stub always stops for good at TF 1, whereas Curvy's own controller can also
            // loop or ping-pong at the end, depending on its clamping setting.
            while (distance > 0 && Spline && mTF < 1)
            {
                CurvySpline spline = Spline;
                List<CurvySplineSegment> cps = spline.ControlPoints;
                if (cps.Count < 2)
                    break;
                int i = spline.SegmentIndex(mTF, out float f);
                float length = spline.SegmentLength(i), endTF = cps[i + 1].TF;
                float next = mTF + distance / length / (cps.Count - 1);
                if (next < endTF)
                {
                    mTF = next;
                    break;
                }
                distance -= (1 - f) * length;
                mTF = endTF;
                CurvySplineMoveEventArgs e = new CurvySplineMoveEventArgs(cps[i + 1], spline, endTF);
                OnControlPointReached.Invoke(e);
                // Listeners may set Spline/RelativePosition themselves; otherwise carry on from e.
                if (Spline == spline && mTF == endTF)
                {
                    Spline = e.Spline;
                    RelativePosition = e.TF;
                }
            }
            if (Spline)
                transform.position = Spline.Interpolate(mTF);
            UserAfterUpdate();
        }

        protected virtual void UserAfterInit()
        {
        }

        protected virtual void UserAfterUpdate()
        {
        }
    }
}
