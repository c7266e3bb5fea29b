// Stand-in for Unity Ads (UnityEngine.Advertisements): the options of Advertisement.Show and the
// result handed to their callback.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
