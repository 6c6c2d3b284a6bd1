/*
 * Puts an in-process, time-limited cache in front of the remote member lookup; RemoveCacheMember
 * clears it per member.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using JalviNo.Dinner.SocketMiddleware.Interface;
using JalviNo.Dinner.SocketMiddleware.Model;
using JalviNo.Dinner.WCT3.ClientService.ServiceContainer;

namespace JalviNo.Dinner.WCT3.ClientMiddleWare
{
    /// <summary>
    /// 会员信息缓存：以四个查询键为键缓存 MemberClientService.GetMember 的结果，
    /// 有效期取 appSettings 的 "MemberCacheSeconds"（默认 60 秒）；查询键全空时不查询。
    /// </summary>
    public static class MemberCacheMgr
    {
        private static readonly Dictionary<string, Tuple<DateTime, MemberInfo>> cache = new Dictionary<string, Tuple<DateTime, MemberInfo>>();

        private static TimeSpan Lifetime
        {
            get
            {
                int seconds;
                // Read on every store: "300" gives five minutes, and a missing or non-numeric
                // value gives 60 seconds.
                return TimeSpan.FromSeconds(int.TryParse(ConfigurationManager.AppSettings["MemberCacheSeconds"], out seconds) ? seconds : 60);
            }
        }

        public static MemberInfo GetMemberInfo(string a, string phone, string memberno, string b)
        {
            if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(phone) && string.IsNullOrEmpty(memberno) && string.IsNullOrEmpty(b))
                return null;
            var key = string.Join("\u0001", a, phone, memberno, b);
            lock (cache)
            {
                Tuple<DateTime, MemberInfo> entry;
                if (cache.TryGetValue(key, out entry) && entry.Item1 > DateTime.Now)
                    return entry.Item2;
            }
            // The remote call runs outside the lock, so two concurrent misses on one key both
            // query, and the later store wins.
            var member = ClientServiceContainer.Instance.GetService<IMemberClientService>().GetMember(a, phone, memberno, b);
            // Null results are not cached, so an unknown member is queried again on every call.
            if (member != null)
                lock (cache) cache[key] = Tuple.Create(DateTime.Now + Lifetime, member);
            return member;
        }

        public static void RemoveCacheMember(string memberNo)
        {
            lock (cache)
            {
                // Matches on the cached member's memberNo rather than on the key, so entries
                // cached under a phone or another key are dropped too. ToList is needed because
                // the dictionary cannot change while it is being enumerated.
                foreach (var key in cache.Where(e => e.Value.Item2.memberNo == memberNo).Select(e => e.Key).ToList())
                    cache.Remove(key);
            }
        }
    }
}
