/*
 * Converts between a direction vector and elevation/azimuth angles in degrees, and rotates a point
 * about an axis through a centre using SharpDX matrices. DirectionToAngles and AnglesToDirection
 * use the same convention: azimuth runs from +Y toward +X in [0, 360), and elevation is positive
 * when Z is negative. Both conversions use the degree/radian helpers at the end.
 */
using SharpDX;
using System;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal static class AngleMath
    {
        internal static void DirectionToAngles(out float elevation, out float azimuth, Vector3 direction)
        {
            // Normalize acts on the by-value copy of the struct, so the caller's vector is left
            // unchanged.
            direction.Normalize();
            float horizontalLength = (float)Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y);
            // For a straight up or down direction the azimuth is undefined. It is fixed at 0, and
            // elevation becomes ±90 with the sign opposite to Z.
            if (horizontalLength < 0.0000001)
            {
                azimuth = 0.0f;
                if (direction.Z < 0.0)
                {
                    elevation = 90;
                }
                else
                {
                    elevation = -90;
                }
            }
            else
            {
                // With X near zero the direction lies along the Y axis, so the azimuth is 0 for +Y
                // and 180 for -Y without calling Asin.
                if (Math.Abs(direction.X) < 0.000001f)
                {
                    if (direction.Y > 0f)
                    {
                        azimuth = 0.0f;
                    }
                    else
                    {
                        azimuth = 180.0f;
                    }
                }
                else
                {
                    // Asin returns a value in [-90, 90], and the branches below map it into [0,
                    // 360) by quadrant. Example: X = -0.5, Y = -0.866 gives -30, and then 180 -
                    // (-30) = 210.
                    azimuth = RadiansToDegrees((float)Math.Asin(direction.X / horizontalLength));

                    if ((direction.Y < 0.0) && (direction.X > 0.0))
                    {
                        azimuth = (180.0f - (azimuth));
                    }
                    else if ((direction.Y < 0.0) && (direction.X < 0.0))
                    {
                        azimuth = (180.0f - (azimuth));
                    }
                    else if ((direction.Y >= 0.0) && (direction.X < 0.0))
                    {
                        azimuth = (360.0f + azimuth);
                    }
                }
                // Negated so that a direction with negative Z gets a positive elevation, which
                // matches AnglesToDirection.
                elevation = -RadiansToDegrees((float)Math.Atan(direction.Z / horizontalLength));
            }
        }

        internal static void AnglesToDirection(float elevation, float azimuth, out Vector3 direction)
        {
            // Azimuth 0 points along +Y and azimuth 90 along +X. For example, elevation 0 and
            // azimuth 90 give (1, 0, 0).
            float x = (float)(Math.Cos(DegreesToRadians(elevation)) * Math.Sin(DegreesToRadians(azimuth)));
            float y = (float)(Math.Cos(DegreesToRadians(elevation)) * Math.Cos(DegreesToRadians(azimuth)));
            float z = (float)(-Math.Sin(DegreesToRadians(elevation)));
            direction = new Vector3(x, y, z);
            direction.Normalize();
        }

        internal static Vector3 RotateAroundAxis(Vector3 center, Vector3 point, float angle, Vector3 axis)
        {
            Matrix rotation = Matrix.RotationAxis(axis, angle);

            // TransformNormal applies the rotation without translation, so the point is taken
            // relative to center, rotated, and shifted back. The angle is in radians, as
            // Matrix.RotationAxis takes it.
            Vector3 rotated = Vector3.TransformNormal(point - center, rotation) + center;

            return rotated;
        }

        internal static float DegreesToRadians(float degrees)
        {
            return degrees * ((float)Math.PI / 180.0f);
        }

        internal static float RadiansToDegrees(float radians)
        {
            return radians * (180.0f / (float)Math.PI);
        }
    }
}
