namespace Assets.scripts.Main
{
    public class ObdaRio
    {
        /// <summary>
        /// Causes passed to Character.OnDie as ints.
        /// </summary>
        public enum OnDie
        {
            /// <summary>
            /// Left the map.
            /// </summary>
            WorldOut = 1
        }
    }
}
