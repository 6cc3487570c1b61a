/*
 * Whether a location change copies the files or only changes the location.
 */
namespace DatabaseManager.Location
{
    enum ChangeLocationAction
    {
        CopyFiles,
        ChangeOnly
    }
}
