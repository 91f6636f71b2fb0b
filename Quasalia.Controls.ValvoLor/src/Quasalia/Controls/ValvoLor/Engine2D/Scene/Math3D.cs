using System;
using SharpDX;

namespace Quasalia.Controls.ValvoLor.Engine2D.Scene
{
    /// <summary>
    /// Static Math library for 3D Math operations such as conversion, Rotation etc
    /// </summary>
    internal static class Math3D
    {
        /// <summary>
        /// Calculates the Pitch and Yaw angles given a 3D target vector (direction)
        /// </summary>
        /// <param name="pitch">Pitch angle in degrees</param>
        /// <param name="yaw">Yaw angle in degrees</param>
        /// <param name="target">The 3D target vector</param>
        internal static void TargetToPitchAndYaw(out float pitch, out float yaw, Vector3 target)
        {
            // target is a struct copy, so this leaves the caller's vector unchanged.
            target.Normalize();
            float length = (float)System.Math.Sqrt(target.X * target.X + target.Y * target.Y);

            // Straight up or down: yaw is undefined and set to 0; pointing down (negative Z) gives
            // pitch +90.
            if (length < 1e-7)
            {
                yaw = 0;
                if (target.Z < 0.0)
                    pitch = 90.0f;
                else
                    pitch = -90.0f;

                return;
            }

            // Yaw runs from +Y toward +X: 0 along +Y, 180 along -Y.
            if (System.Math.Abs(target.X) < 1e-6f)
            {
                if (target.Y > 0.0f)
                    yaw = 0.0f;
                else
                    yaw = 180.0f;
            }
            else
            {
                // Asin gives -90..90; the branches map it into 0..360. Example: X 0.5, Y -0.866
                // gives 30, then 150; X -0.5, Y 0.866 gives 330.
                yaw = RadiansToDegrees((float)System.Math.Asin(target.X / length));
                if (target.Y < 0.0f && target.X > 0.0f)
                    yaw = 180 - yaw;
                else if (target.Y < 0.0f && target.X < 0.0f)
                    yaw = 180 - yaw;
                else if (target.Y >= 0.0f && target.X < 0.0f)
                    yaw = 360 + yaw;
            }

            // Negated so positive pitch points toward negative Z; range is -90..90.
            pitch = -RadiansToDegrees((float)System.Math.Atan(target.Z / length));
        }

        /// <summary>
        /// Calculates a target 3D vector (direction) given Pitch and Yaw values
        /// </summary>
        /// <param name="pitch">Pitch angle in degrees</param>
        /// <param name="yaw">Yaw angle in degrees</param>
        /// <param name="target">The target direction vector</param>
        internal static void PitchAndYawToTarget(float pitch, float yaw, out Vector3 target)
        {
            // Inverse of TargetToPitchAndYaw: pitch 0, yaw 90 gives (1, 0, 0).
            float x = (float)(System.Math.Cos(DegreesToRadians(pitch)) * System.Math.Sin(DegreesToRadians(yaw)));
            float y = (float)(System.Math.Cos(DegreesToRadians(pitch)) * System.Math.Cos(DegreesToRadians(yaw)));
            float z = (float)(-System.Math.Sin(DegreesToRadians(pitch)));

            target = new Vector3(x, y, z);
            target.Normalize();
        }

        /// <summary>
        /// Rotates a point around another point about a given axis
        /// </summary>
        /// <param name="originPoint">The point to rotate about</param>
        /// <param name="pointToRotate">The point to rotate</param>
        /// <param name="rotationAngle">The rotation angle in radians</param>
        /// <param name="rotationAxis">Axis to rotate about</param>
        internal static Vector3 RotateAroundPoint(Vector3 originPoint, Vector3 pointToRotate, float rotationAngle, Vector3 rotationAxis)
        {
            Matrix matRot = Matrix.RotationAxis(rotationAxis, rotationAngle);
            // TransformNormal ignores translation, so the offset is rotated and the origin added
            // back.
            Vector3 result = Vector3.TransformNormal(pointToRotate - originPoint, matRot) + originPoint;
            return result;
        }

        /// <summary>
        /// Converts degrees to radians
        /// </summary>
        internal static float DegreesToRadians(float degrees)
        {
            // pi/180: 180 degrees gives about 3.14159.
            return degrees * 0.017453292f;
        }

        /// <summary>
        /// Converts radians to degrees
        /// </summary>
        internal static float RadiansToDegrees(float radians)
        {
            return radians * 57.29578f;
        }
    }
}
