/*
 * Plain data holder for one instance: an id, two paths and a broker name.
 */
namespace ScalperInstaller
{
    public class MT5Instance
    {
        public string Id { get; set; }
        public string DataPath { get; set; }
        public string ExePath { get; set; }
        public string BrokerName { get; set; }
        
        /// <summary>
        /// The display text is just BrokerName, which stays null until it is set.
        /// </summary>
        public override string ToString() { return BrokerName; }
    }
}
