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
            /// Left the map; the bots pass 1 for this.
            /// </summary>
            WorldOut = 1
        }
    }
}
