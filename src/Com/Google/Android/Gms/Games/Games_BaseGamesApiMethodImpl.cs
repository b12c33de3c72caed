using System;


namespace Com.Google.Android.Gms.Games
{
    //
    // Summary:
    //     Base implementation of an API method that takes the Results.
    //
    // Type parameters:
    //   R:
    //     The type of the Results result of the call.
    public class Games_BaseGamesApiMethodImpl<R> : global::Google.Developers.JavaObjWrapper where R : Common.Api.Result
    {
        /// <summary>
        /// Nested Java classes are named with '$'. This string must match the Java class name
        /// exactly, or CreateInstance cannot resolve the class.
        /// </summary>
        private const string CLASS_NAME = ("com/google/android/gms/games/Games$BaseGamesApiMethodImpl");
        public Games_BaseGamesApiMethodImpl(IntPtr ptr)
       : base(ptr)
        {
        }

        public Games_BaseGamesApiMethodImpl(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1)
        {
            CreateInstance(CLASS_NAME, arg_GoogleApiClient_1);
        }

    }
}
