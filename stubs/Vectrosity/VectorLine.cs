// Stand-in for Vectrosity's VectorLine: a named line object that holds its points; no drawing here.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public class VectorLine
    {
        public List<Vector3> points3;
        public bool alignOddWidthToPixels;
        public Color color;
        public float textureOffset;
        public float lineWidth;

        public VectorLine(string name, List<Vector3> points, float width)
        {
            new GameObject(name);
            points3 = points;
            lineWidth = width;
        }

        /// <summary>
        /// Draws nothing in this stub, whereas Vectrosity's Draw3D renders the line in world space.
        /// </summary>
        public void Draw3D()
        {
        }

        // 曲线经过给出的点 这里用折线
        public void MakeSpline(Vector3[] splinePoints, int segments)
        {
            // The segments argument is ignored, whereas Vectrosity's MakeSpline fills the line
            // with that many curve segments.
            points3 = new List<Vector3>(splinePoints);
        }

        // distance 0..1 along the line; index is the segment it falls in
        public Vector3 GetPoint3D01(float distance, out int index)
        {
            index = 0;
            if (points3.Count < 2)
            {
                return points3.Count == 1 ? points3[0] : Vector3.zero;
            }
            float total = 0;
            for (int i = 1; i < points3.Count; i++)
            {
                total += Vector3.Distance(points3[i - 1], points3[i]);
            }
            float left = Mathf.Clamp(distance, 0f, 1f) * total;
            for (int i = 1; i < points3.Count; i++)
            {
                float length = Vector3.Distance(points3[i - 1], points3[i]);
                if (left <= length || i == points3.Count - 1)
                {
                    index = i - 1;
                    return Vector3.Lerp(points3[i - 1], points3[i], length > 0 ? left / length : 0);
                }
                left -= length;
            }
            return points3[points3.Count - 1];
        }
    }
}
