/*
 * Converts between direction vectors and pitch/yaw angles in degrees, and rotates points about an
 * axis. Yaw is measured from +Y toward +X, and pitch is the negated elevation, so a positive Z
 * gives a negative pitch. The two direction overloads follow the same conventions and undo each
 * other.
 */
using System;
using SharpDX;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal static class QueueEditor
    {
        internal static void ViewReference(out Single pitch, out Single yaw, Vector3 direction)
        {
            direction.Normalize();
            float hypot = (float)Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y);

            // A vertical direction has no defined yaw, so yaw is fixed at 0 and pitch is set to
            // ±90, with downward Z giving +90.
            if (hypot < 0.0000001)
            {
                yaw = 0f;
                if (direction.Z < 0f)
                {
                    pitch = 90f;
                }
                else
                {
                    pitch = -90f;
                }

                return;
            }

            if (Math.Abs(direction.X) < 0.000001f)
            {
                if (direction.Y > 0f)
                {
                    yaw = 0f;
                }
                else
                {
                    yaw = 180f;
                }
            }
            else
            {
                // Asin only spans −90..90, so the quadrant checks below move yaw into 0..360; for
                // (1,−1,0), asin gives 45 and the Y<0 branch turns it into 135.
                yaw = SelectClient((float)Math.Asin(direction.X / hypot));

                if (direction.Y < 0f && direction.X > 0f)
                    yaw = 180f - yaw;
                else if (direction.Y < 0f && direction.X < 0f) yaw = 180f - yaw;
                else if (direction.Y >= 0f && direction.X < 0f)
                    yaw = 360f + yaw;
            }
            pitch = -SelectClient((float)Math.Atan(direction.Z / hypot));
        }

        internal static void ViewReference(Single pitch, Single yaw, out Vector3 direction)
        {
            // Rebuilds the vector as x = cos(pitch)·sin(yaw), y = cos(pitch)·cos(yaw), z =
            // −sin(pitch), matching the conventions of the overload above.
            float x = (float)(Math.Cos(ViewReference(pitch)) * Math.Sin(ViewReference(yaw)));
            float y = (float)(Math.Cos(ViewReference(pitch)) * Math.Cos((double) ViewReference(yaw)));
            float z = (float)(-Math.Sin((double) ViewReference(pitch)));

            direction = new Vector3(x, y, z);
            direction.Normalize();
        }


        /// <summary>
        /// Rotates the offset from origin rather than the point itself, so the rotation pivots
        /// around origin.
        /// </summary>
        internal static Vector3 ViewReference(Vector3 origin, Vector3 point, Single angle, Vector3 axis)
        {
            Matrix rotMatrix = SharpDX.Matrix.RotationAxis(axis, angle);
            Vector3 toReturn = Vector3.TransformNormal(point - origin, rotMatrix) + origin;
            return toReturn;
        }


        internal static Single ViewReference(Single degrees)
        {
            return degrees * (float)(Math.PI / 180.0);
        }

        internal static Single SelectClient(Single radians)
        {
            return radians * (float)(180.0 / Math.PI);
        }
    }
}
