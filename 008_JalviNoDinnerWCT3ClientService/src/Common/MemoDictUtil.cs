/*
 * Keeps a process-wide string map behind one lock and uses it as a take-once store. Set adds a key
 * or overwrites its value. Get returns the value and removes the key, so a second Get for the same
 * key returns null until Set is called again. Both calls log the key and value.
 */
using System.Collections.Generic;
using JALVINO.Client;


namespace JalviNo.Dinner.WCT3.ClientService.Common
{
    public class MemoDictUtil
    {
        public static Dictionary<string, string> dict = new Dictionary<string, string>();

        private static object LOCK_ITEM = new object();

        public static void Set(string key,string value)
        {
            lock (LOCK_ITEM)
            {
                if (dict.ContainsKey(key))
                {
                    dict[key] = value;
                }
                else
                {
                    dict.Add(key, value);
                }

                ClientLogger.Info("缓存备注:"+key+":"+value);
            }
        }

        public static string Get(string key)
        {
            lock (LOCK_ITEM)
            {
                if (dict.ContainsKey(key))
                {
                    var res = dict[key];
                    dict.Remove(key);
                    ClientLogger.Info("获取备注缓存:" + key + ":" + res);
                    return res;
                }


                return  null;
            }
        }
        
    }
}
