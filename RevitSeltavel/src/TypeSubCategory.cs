namespace RevitSeltavel
{
    /// <summary>
    /// One type of the chosen category, as listed for the legend (TypeID is the type's element id).
    /// </summary>
    public class TypeSubCategory
    {
        public string Name { get; set; }
        public int TypeID { get; set; }
    }
}
