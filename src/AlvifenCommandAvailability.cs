/*
 * Tells Revit that a command using this availability class can always run, with no check on the
 * document or selection.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CaltaRia;

[TransactionAttribute(TransactionMode.Manual)]
public class AlvifenCommandAvailability: IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
    {
        // Both arguments are ignored, so availability never depends on the active view or selected
        // categories.
        return true;
    }
}
