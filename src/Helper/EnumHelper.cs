/*
 * Returns every value of the enum T, typed as T, in Enum.GetValues order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevexpressGenericDialogs.Helper;

public static class EnumHelper
{
    public static IEnumerable<T> GetValues<T>()
    {
        return Enum.GetValues(typeof(T)).Cast<T>();
    }
}
