/*
 * Caches one WaitForSeconds per delay so coroutines that wait the same time share it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UniRX
{
    /// <summary>
    /// WaitForSeconds 캐시: 같은 시간의 WaitForSeconds를 하나만 만들어 재사용
    /// </summary>
    public static class YieldInstructionCache
    {
        private static readonly Dictionary<float, WaitForSeconds> waitForSeconds = new Dictionary<float, WaitForSeconds>();

        public static WaitForSeconds WaitForSeconds(float seconds)
        {
            WaitForSeconds wait;

            // Keys match by exact float value, and entries are never removed, so each distinct
            // delay adds one entry for good.
            if (!waitForSeconds.TryGetValue(seconds, out wait))
            {
                wait = new WaitForSeconds(seconds);
                waitForSeconds.Add(seconds, wait);
            }

            return wait;
        }
    }
}
