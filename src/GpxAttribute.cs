namespace GpxEditor
{
    /// <summary>
    /// GPX Atribute
    /// </summary>
    public class GpxAttribute
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Value
        /// </summary>
        public string Value = "";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="value">Value</param>
        public GpxAttribute(string name, string value)
        {
            // Throws if either argument is null.
            Name = (string)name.Clone();
            Value = (string)value.Clone();
        }
    }
}
