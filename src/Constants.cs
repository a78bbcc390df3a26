namespace CaltaRia
{
    /// <summary>
    /// Shared names and fixed numbers used for ribbon buttons, parameter creation and temporary
    /// files.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Revit create button name
        /// </summary>
        public const string CREATE_BUTTON_NAME = "CreateAirTerminalButton";

        /// <summary>
        /// Revit refresh button name
        /// </summary>
        public const string REFRESH_BUTTON_NAME = "RefreshTheUnitButton";

        /// <summary>
        /// Custom availability class name
        /// </summary>
        public const string AVAILABILITY_CLASS_NAME = "CaltaRia.AlvifenCommandAvailability";

        /// <summary>
        /// Module data group - property will be placed in this group.
        /// </summary>
        public const int MODULE_DATA_GROUP_PROPERTY_DEFAULT = -5000175;

        /// <summary>
        /// Weight parameter unit 
        /// </summary>
        public const int MODULE_UNIT_KILLOGRAMS_MASS_PROPERTY_DEFAULT = 189;

        /// <summary>
        /// Weight parameter type 
        /// </summary>
        public const int MODULE_WEIGHT_PARAMETER_TYPE_PROPERTY_DEFAULT = 215;

        /// <summary>
        /// Default thickness to extrude door
        /// </summary>
        public const int DOOR_THICKNESS_MM = 1;

        /// <summary>
        /// Revit family document extension
        /// </summary>
        public const string REVIT_DOCUMENT_EXTENSION = ".rfa";

        /// <summary>
        /// Temporary directory name to save documents
        /// </summary>
        public const string TEMP_FOLDER_NAME = "CaltaRia";

        /// <summary>
        /// Name of file in which customer debug log will be written. Located in Alvifen folder near this file. 
        /// </summary>
        public const string DEBUG_FILE_NAME = "Debug.log";

        /// <summary>
        /// Not const, because it is read from the resources when the class is first used.
        /// </summary>
        public static string PATH_TO_FAMILY_TEMPLATE = Properties.Resource.PATH_TO_FAMILY_TEMPLATE_22;
    }
}
