/*
 * Treats any response status whose integer value is above zero as success.
 */
namespace GooglePlayGames.BasicApi
{
    using System;

    public class CommonTypesUtil
    {
        public static Boolean StatusIsSuccess(ResponseStatus status)
        {
            return ((Int32)status) > 0;
        }
    }
}
