using Microsoft.Xna.Framework;

namespace PokerNight
{
    /// <summary>
    /// A fixed camera: a position and a rotation. An orbit camera's view is built from its rotation
    /// and negated position; any other camera looks along its heading.
    /// </summary>
    public class Camera
    {
        public bool isOrbit;
        private Vector3 position;
        private Quaternion rotation;

        public Camera(Vector3 newPosition, Quaternion newRotation, bool orbit)
        {
            position = newPosition;
            rotation = newRotation;
            isOrbit = orbit;
        }

        public Vector3 getPosition()
        {
            return position;
        }

        public Quaternion getRotation()
        {
            return rotation;
        }

        /// <summary>
        /// Forward turned by the rotation, so a pitch of minus a quarter turn looks straight down.
        /// </summary>
        public Vector3 getHeading()
        {
            return Vector3.Transform(Vector3.Forward, rotation);
        }

        public Vector3 getUp()
        {
            return Vector3.Transform(Vector3.Up, rotation);
        }
    }
}
