namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>
    /// File pattern for JSON format.
    /// </summary>
    public enum AdfJsonFormatFilePattern
    {
        /// <summary>
        /// Records written as separate JSON objects one after another.
        /// </summary>
        SetOfObjects,

        /// <summary>
        /// All records inside one JSON array.
        /// </summary>
        ArrayOfObjects
    }
}
