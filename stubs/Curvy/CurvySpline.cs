// Small replacement of the Curvy spline package, written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    // Control points are the CurvySplineSegment children; straight segments, each spanning TF 1/(n-1).
    public class CurvySpline : MonoBehaviour
    {
        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                List<CurvySplineSegment> cps = new List<CurvySplineSegment>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    CurvySplineSegment cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                    if (cp)
                        cps.Add(cp);
                }
                return cps;
            }
        }

        // The last segment starting at or before tf; uses the same i/(float)(n-1) as CurvySplineSegment.TF.
        public int SegmentIndex(float tf, out float fraction)
        {
            int segments = ControlPoints.Count - 1, i = 0;
            while (i + 1 < segments && (i + 1) / (float)segments <= tf)
                i++;
            fraction = segments < 1 ? 0 : Math.Clamp((tf - i / (float)segments) * segments, 0f, 1f);
            return i;
        }

        public float SegmentLength(int index)
        {
            List<CurvySplineSegment> cps = ControlPoints;
            return Vector3.Distance(cps[index].transform.position, cps[index + 1].transform.position);
        }

        /// <summary>
        /// This stub always interpolates in straight lines between neighbouring control points,
        /// whereas Curvy's own splines follow their interpolation setting, such as Catmull-Rom or
        /// Bezier, so points between control points differ unless that setting is linear.
        /// </summary>
        public Vector3 Interpolate(float tf)
        {
            List<CurvySplineSegment> cps = ControlPoints;
            if (cps.Count < 2)
                return cps.Count == 1 ? cps[0].transform.position : transform.position;
            int i = SegmentIndex(tf, out float f);
            return Vector3.Lerp(cps[i].transform.position, cps[i + 1].transform.position, f);
        }

        public U InterpolateMetadata<T, U>(float tf) where T : CurvyMetadataBase, ICurvyInterpolatableMetadata<U>
        {
            List<CurvySplineSegment> cps = ControlPoints;
            int i = SegmentIndex(tf, out float f);
            T a = cps.Count > 0 ? cps[i].GetComponent<T>() : null;
            if (!a)
                return default(U);
            return a.Interpolate(i + 1 < cps.Count ? cps[i + 1].GetComponent<T>() : null, f);
        }
    }

    public class CurvySplineSegment : MonoBehaviour
    {
        public CurvyConnection Connection;

        public CurvySpline Spline
        {
            get { return transform.parent != null ? transform.parent.GetComponent<CurvySpline>() : null; }
        }

        public float TF
        {
            get
            {
                List<CurvySplineSegment> cps = Spline ? Spline.ControlPoints : null;
                return cps == null || cps.Count < 2 ? 0 : cps.IndexOf(this) / (float)(cps.Count - 1);
            }
        }
    }

    public class CurvyConnection : MonoBehaviour
    {
        public readonly List<CurvySplineSegment> ControlPoints = new List<CurvySplineSegment>();

        public void Add(params CurvySplineSegment[] cps)
        {
            foreach (CurvySplineSegment cp in cps)
            {
                if (!ControlPoints.Contains(cp))
                    ControlPoints.Add(cp);
                cp.Connection = this;
            }
        }

        public List<CurvySplineSegment> OtherControlPoints(CurvySplineSegment cp)
        {
            return ControlPoints.FindAll(other => other != cp);
        }
    }

    public interface ICurvyMetadata
    {
    }

    public interface ICurvyInterpolatableMetadata<U> : ICurvyMetadata
    {
        object Value { get; }
        object InterpolateObject(ICurvyMetadata b, float f);
        U Interpolate(ICurvyMetadata b, float f);
    }

    public abstract class CurvyMetadataBase : MonoBehaviour
    {
    }

    public enum ConnectionHeadingEnum { Auto }

    public class CurvySplineMoveEventArgs : EventArgs
    {
        public CurvySplineSegment ControlPoint;
        public CurvySpline Spline;
        public float TF;

        public CurvySplineMoveEventArgs(CurvySplineSegment cp, CurvySpline spline, float tf)
        {
            ControlPoint = cp;
            Spline = spline;
            TF = tf;
        }

        // Movement is forward only, so the heading is ignored.
        public void Follow(CurvySplineSegment cp, ConnectionHeadingEnum heading)
        {
            ControlPoint = cp;
            Spline = cp.Spline;
            TF = cp.TF;
        }
    }

    public class CurvySplineMoveEvent
    {
        private readonly List<Action<CurvySplineMoveEventArgs>> mListeners = new List<Action<CurvySplineMoveEventArgs>>();

        public void AddListenerOnce(Action<CurvySplineMoveEventArgs> listener)
        {
            if (listener != null && !mListeners.Contains(listener))
                mListeners.Add(listener);
        }

        public void Invoke(CurvySplineMoveEventArgs e)
        {
            foreach (Action<CurvySplineMoveEventArgs> listener in mListeners.ToArray())
                listener(e);
        }
    }
}
