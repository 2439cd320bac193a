/*
 * Checks that EnumHelper.GetValues returns exactly these five LogType values in this order.
 */
using DevexpressGenericDialogs.Helper;
using Xunit;

namespace DevexpressGenericDialogs.Tests;

public class EnumHelperTests
{
    [Fact]
    public void GetValuesListsEveryValueInOrder()
    {
        Assert.Equal(new[] { LogType.Error, LogType.Success, LogType.Neutral, LogType.Debug, LogType.Warning }, EnumHelper.GetValues<LogType>());
    }
}
