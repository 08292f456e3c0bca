/*
 * Places an off-screen indicator for a world target. GetScreenPosition converts the target into
 * screen space, and IsTargetVisible checks the result against the camera and screen edges. For a
 * target that is not visible, GetArrowIndicatorPositionAndAngle clamps that screen position onto a
 * rectangle around the screen centre and returns the arrow angle. All three methods are static and
 * keep no state.
 */
using UnityEngine;

public enum IndicatorType
{
    BOX,ARROW
}

namespace BrataVel.OffScreenIndicator
{
    public class OffScreenIndicatorCore
    {
        public static Vector3 GetScreenPosition(Camera mainCamera, Vector3 targetPosition)
        {
            return mainCamera.WorldToScreenPoint(targetPosition);
        }

        public static bool IsTargetVisible(Vector3 screenPosition)
        {
            // z > 0 means the point is in front of the camera. The comparisons are strict, so a
            // point exactly on a screen edge counts as not visible.
            return screenPosition.z > 0 && ((screenPosition.x > 0 && screenPosition.x < Screen.width)
                && (screenPosition.y > 0 && screenPosition.y < Screen.height));
        }

        /// <summary>
        /// Works relative to the centre, with screenBounds as half-extents. It first projects the
        /// point onto the left or right edge along the line from the centre, then moves it onto the
        /// top or bottom edge if it overshoots. For example, an offset of (100, 1000) with bounds
        /// (900, 500) gives slope 10 and (900, 9000), then (50, 500). The angle is returned in
        /// radians.
        /// </summary>
        public static void GetArrowIndicatorPositionAndAngle(ref Vector3 screenPosition, ref float angle,
            Vector3 screenCentre, Vector3 screenBounds)
        {
            screenPosition -= screenCentre;
            // A point behind the camera is projected mirrored, so negating the offset makes the
            // arrow point the right way.
            if (screenPosition.z < 0)
            {
                screenPosition *= -1f;
            }
            angle = Mathf.Atan2(screenPosition.y, screenPosition.x);
            float slope = Mathf.Tan(angle);

            if (screenPosition.x > 0)
            {
                screenPosition = new Vector3(screenBounds.x, screenBounds.x * slope, 0);
            }
            else
            {
                screenPosition = new Vector3(-screenBounds.x, -screenBounds.x * slope, 0);
            }

            if (screenPosition.y > screenBounds.y)
            {
                screenPosition = new Vector3(screenBounds.y / slope, screenBounds.y, 0);
            }
            else if (screenPosition.y < -screenBounds.y)
            {
                screenPosition = new Vector3(-screenBounds.y / slope, -screenBounds.y, 0);
            }
            screenPosition += screenCentre;
        }

    }
}
