/*
 * Enums of in-app purchase product keys and of the three purchase response outcomes.
 */
namespace IAP
{
    public enum IAPKey
    {
        wordpuzzlehint1,
        wordpuzzlehint2,
        wordpuzzlehint3,
        wordpuzzlehint4,
        wordpuzzlehint5,
        wordpuzzleremoveads,
    }

    public enum IAPResponse
    {
        SUCCESS,
        FAIL,
        EXISTS
    }
}
