/*
 * Gives each user answer a fixed numeric value from 0 to 3.
 */
namespace TALTANOR.Common
{
    public enum MessageBoxResult
    {
        Yes = 0,
        YesToAll = 1,
        No = 2,
        Cancel = 3
    }
}
