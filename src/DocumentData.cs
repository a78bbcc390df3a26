/*
 * Read-only pair of a module's ID and the path of its saved temporary family file.
 */
namespace CaltaRia
{
    public class DocumentData
    {
        public DocumentData(int instanceId, string pathToFile)
        {
            InstanceId = instanceId;
            PathToFile = pathToFile;
        }

        public int InstanceId { get; }
        public string PathToFile { get; }
    }
}
