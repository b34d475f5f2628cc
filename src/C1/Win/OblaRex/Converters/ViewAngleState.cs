/*
 * Groups three integer rotation values with two float scale factors and a float perspective value,
 * and exposes sixteen named preset combinations as static fields.
 */
namespace C1.Win.OblaRex.Converters
{
    internal class ViewAngleState
    {
        /// <summary>
        /// Takes the values in the same order the properties are declared and stores them without
        /// any checks, so every value of each type is accepted.
        /// </summary>
        public ViewAngleState(int rotateX, int rotateY, int rotateZ, float scaleX, float scaleY, float perspective)
        {
            RotateX = rotateX;
            RotateY = rotateY;
            RotateZ = rotateZ;
            ScaleX = scaleX;
            ScaleY = scaleY;
            Perspective = perspective;
        }

        /// <summary>
        /// All six properties have public setters, so an instance can be changed after
        /// construction.
        /// </summary>
        public int RotateX { get; set; }
        public int RotateY { get; set; }
        public int RotateZ { get; set; }
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public float Perspective { get; set; }

        /// <summary>
        /// Each preset is one shared instance: readonly stops the field from being reassigned but
        /// not its properties from being set, so a change made through a preset is seen by every
        /// other reader of that field. All presets set RotateY to 0, and most use RotateZ 315.
        /// </summary>
        public static readonly ViewAngleState Standard = new ViewAngleState(45, 0, 315, 1f, 1f, 10f);
        public static readonly ViewAngleState Tall = new ViewAngleState(45, 0, 315, 0.5f, 0.5f, 10f);
        public static readonly ViewAngleState Top = new ViewAngleState(15, 0, 315, 1f, 1f, 2.5f);
        public static readonly ViewAngleState Distorted = new ViewAngleState(45, 0, 315, 0.5f, 0.5f, 2.5f);
        public static readonly ViewAngleState Short = new ViewAngleState(45, 0, 315, 3f, 3f, 10f);
        public static readonly ViewAngleState GroupEye = new ViewAngleState(45, 0, 345, 2f, 2f, 10f);
        public static readonly ViewAngleState GroupEmphasis = new ViewAngleState(75, 0, 345, 1f, 1f, 10f);
        public static readonly ViewAngleState FewSeries = new ViewAngleState(75, 0, 315, 2f, 0.5f, 10f);
        public static readonly ViewAngleState FewGroups = new ViewAngleState(75, 0, 315, 0.5f, 2f, 10f);
        public static readonly ViewAngleState DistortedStd = new ViewAngleState(45, 0, 315, 1f, 1f, 1.3f);
        public static readonly ViewAngleState ThickGroups = new ViewAngleState(75, 0, 285, 1.5f, 1.5f, 10f);
        public static readonly ViewAngleState Shorter = new ViewAngleState(45, 0, 315, 5f, 5f, 1.3f);
        public static readonly ViewAngleState ThickSeries = new ViewAngleState(60, 0, 345, 1.5f, 1.5f, 10f);
        public static readonly ViewAngleState ThickStd = new ViewAngleState(45, 0, 315, 0.8f, 0.8f, 10f);
        public static readonly ViewAngleState BirdsEye = new ViewAngleState(30, 0, 330, 1.3f, 1f, 10f);
        public static readonly ViewAngleState Max = new ViewAngleState(60, 0, 315, 1f, 1f, 10f);
    }
}
