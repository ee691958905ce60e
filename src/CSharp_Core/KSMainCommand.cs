/*
 * Routes named commands to handlers kept in static tables, one table per handler shape: no
 * arguments, an object argument, a callback taking an object, and a callback taking nothing.
 * Register adds a handler to the list for its name, creating the list on first use and skipping a
 * handler that is already present. Send looks the name up in the table that matches its overload
 * and invokes the handlers in registration order. Delete removes either a whole name or a single
 * handler. Register, Send and Delete all run under one shared lock, so handlers execute while that
 * lock is held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace valsano.Core
{
    /// <summary>
    /// 业务核心逻辑处理 指令分发类
    /// </summary>
    public class MainCommand
    {
        /// <summary>
        /// One lock guards all the tables. Because Send runs handlers inside the lock, another
        /// thread calling Register or Send waits until the send returns, while the same thread may
        /// re-enter because C# locks are re-entrant.
        /// </summary>
        static object _commandDic_lock_obj = new object();
        /// <summary>
        /// Handlers with no arguments, filled by Register(string, Action) and read by Send(string).
        /// </summary>
        static Dictionary<string, List<Action>> _commandDic = new Dictionary<string, List<Action>>();
        /// <summary>
        /// Handlers taking an object, filled by Register(string, Action&lt;object&gt;) and read by
        /// Send(string, object).
        /// </summary>
        static Dictionary<string, List<Action<object>>> _commandDicWithParam = new Dictionary<string, List<Action<object>>>();
        /// <summary>
        /// Handlers that receive an Action&lt;object&gt; callback, read by Send(string,
        /// Action&lt;object&gt;).
        /// </summary>
        static Dictionary<string, List<Action<Action<object>>>> _commandDicWithCallback = new Dictionary<string, List<Action<Action<object>>>>();

        /// <summary>
        /// Handlers that receive a parameterless callback, read by Send(string, Action).
        /// </summary>
        static Dictionary<string, List<Action<Action>>> _commandDicWithCallbackNotArgs = new Dictionary<string, List<Action<Action>>>();

        private static MainCommand _instance;
        /// <summary>
        /// Creation is locked so concurrent first calls share one object. The lock field is
        /// declared below, but as a static field with an initializer it is set before any static
        /// member runs.
        /// </summary>
        public static MainCommand Instance
        {
            get
            {
                lock (_instance_lock_obj)
                {
                    if (_instance == null)
                    {
                        _instance = new MainCommand();
                    }
                }
                return _instance;
            }
        }
        static object _instance_lock_obj = new object();

        /// <summary>
        /// 发送信号
        /// </summary>
        /// <param name="commandName"></param>
        public static void Send(string commandName)
        {
            // A name that is unknown, or whose list is empty, only logs a warning and returns.
            // Otherwise every handler runs in registration order.
            lock (_commandDic_lock_obj)
            {
                if (!_commandDic.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                if (_commandDic[commandName].Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

                _commandDic[commandName].ForEach((Action action) =>
                {
                    action();
                });
            }
        }
        /// <summary>
        /// 发送信号，需要提供参数
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="param"></param>
        public static void Send(string commandName, object param)
        {
            // Each overload reads only its own table, so one name can hold separate handler lists
            // per shape, and handlers registered without a parameter are not called here. Passing
            // a delegate as the argument selects a callback overload instead of this one.
            lock (_commandDic_lock_obj)
            {
                if (!_commandDicWithParam.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                if (_commandDicWithParam[commandName].Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

                _commandDicWithParam[commandName].ForEach((Action<object> action) =>
                {
                    action(param);
                });
            }
        }
        /// <summary>
        /// 发送信号，需要提供回调
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="callback"></param>
        public static void Send(string commandName, Action callback)
        {
            lock (_commandDic_lock_obj)
            {
                if (!_commandDicWithCallbackNotArgs.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                List<Action<Action>> _List = _commandDicWithCallbackNotArgs[commandName];

                if (_List == null || _List.Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

                // Every handler receives the same callback and decides whether and when to call
                // it, so the callback may run zero, one or several times per Send.
                for (int i = 0; i < _List.Count; i++)
                {
                    _List[i](callback);
                }
            }
        }

        /// <summary>
        /// 发送信号，需要提供带参数的回调
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="callback"></param>
        public static void Send(string commandName, Action<object> callback)
        {
            lock (_commandDic_lock_obj)
            {
                if (!_commandDicWithCallback.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                if (_commandDicWithCallback[commandName].Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

                // Count is read again on each pass, so a handler added under this name on the same
                // thread during the loop is also called.
                for (int i = 0; i < _commandDicWithCallback[commandName].Count; i++)
                {
                    _commandDicWithCallback[commandName][i](callback);
                }
            }

        }






        /// <summary>
        /// Duplicates are found by delegate equality. The same method on the same target is
        /// rejected, while lambdas written at different places are distinct and both get added.
        /// </summary>
        public static void Register(string commandName, Action<System.Action> action)
        {
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWithCallbackNotArgs.ContainsKey(commandName))
                {
                    if (_commandDicWithCallbackNotArgs[commandName] != null && _commandDicWithCallbackNotArgs[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDicWithCallbackNotArgs[commandName] = new List<Action<Action>>();
                }

                _commandDicWithCallbackNotArgs[commandName].Add(action);
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Register(string commandName, Action action)
        {
            // Registering a delegate that is already present logs a warning and leaves the list
            // unchanged, so that handler still runs only once per Send.
            lock (_commandDic_lock_obj)
            {
                if (_commandDic.ContainsKey(commandName))
                {
                    if (_commandDic[commandName] != null && _commandDic[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDic[commandName] = new List<Action>();
                }

                _commandDic[commandName].Add(action);
            }
        }
        /// <summary>
        /// 注册命令，同时接受传入参数，调用此命令时同时也需要传入参数
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Register(string commandName, Action<object> action)
        {
            // Same duplicate rule as the other Register overloads, applied to the object-parameter
            // table.
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWithParam.ContainsKey(commandName))
                {
                    if (_commandDicWithParam[commandName] != null && _commandDicWithParam[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDicWithParam[commandName] = new List<Action<object>>();
                }

                _commandDicWithParam[commandName].Add(action);
            }
        }


        /// <summary>
        ///  注册命令，同时接受带参数回调，调用此命令时需要提供回调进行逻辑确认
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Register(string commandName, Action<Action<object>> action)
        {
            // Each handler added here receives the caller's Action<object> on Send, so one Send
            // can collect one answer per handler.
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWithCallback.ContainsKey(commandName))
                {
                    if (_commandDicWithCallback[commandName] != null && _commandDicWithCallback[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDicWithCallback[commandName] = new List<Action<Action<object>>>();
                }

                _commandDicWithCallback[commandName].Add(action);
            }
        }
        /// <summary>
        /// Removes the name from the no-argument, parameter and object-callback tables. It logs an
        /// error only when none of these three held the name.
        /// </summary>
        public static void Delete(string commandName)
        {
            lock (_commandDic_lock_obj)
            {
                bool has = false;

                if (_commandDic.ContainsKey(commandName))
                {
                    _commandDic.Remove(commandName);
                    has = true;
                }

                if (_commandDicWithParam.ContainsKey(commandName))
                {
                    _commandDicWithParam.Remove(commandName);
                    has = true;
                }

                if (_commandDicWithCallback.ContainsKey(commandName))
                {
                    _commandDicWithCallback.Remove(commandName);
                    has = true;
                }

                if (has == false)
                {
                    Debug.LogError("不存在 Command: " + commandName);
                }
            }
        }

        /// <summary>
        /// 删除指令
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Delete(string commandName, Action action)
        {
            // Removes the first equal delegate from the no-argument list. The name stays
            // registered even when its list becomes empty, so later Sends log the empty-list
            // warning, not the unknown-name one.
            lock (_commandDic_lock_obj)
            {
                if (_commandDic.ContainsKey(commandName))
                {
                    if (_commandDic[commandName] != null)
                    {
                        var _List = _commandDic[commandName];
                        if (_List.Contains(action))
                        {
                            _List.Remove(action);
                        }
                        else
                        {
                            Debug.LogError("不存在 Command: " + commandName + " Action: " + action.Method.Name);
                        }
                    }
                }
                else
                {
                    Debug.LogError("不存在 Command: " + commandName);
                }
            }
        }

        /// <summary>
        /// 删除指令
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Delete(string commandName, Action<object> action)
        {
            // Same removal rule as the no-argument overload, applied to the object-parameter
            // table.
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWithParam.ContainsKey(commandName))
                {
                    if (_commandDicWithParam[commandName] != null)
                    {
                        var _List = _commandDicWithParam[commandName];
                        if (_List.Contains(action))
                        {
                            _List.Remove(action);
                        }
                        else
                        {
                            Debug.LogError("不存在 Command: " + commandName + " Action: " + action.Method.Name);
                        }
                    }
                }
                else
                {
                    Debug.LogError("不存在 Command: " + commandName);
                }
            }
        }

        /// <summary>
        /// 删除指令
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Delete(string commandName, Action<Action<object>> action)
        {
            // Same removal rule, applied to the object-callback table.
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWithCallback.ContainsKey(commandName))
                {
                    if (_commandDicWithCallback[commandName] != null)
                    {
                        var _List = _commandDicWithCallback[commandName];
                        if (_List.Contains(action))
                        {
                            _List.Remove(action);
                        }
                        else
                        {
                            Debug.LogError("不存在 Command: " + commandName + " Action: " + action.Method.Name);
                        }
                    }
                }
                else
                {
                    Debug.LogError("不存在 Command: " + commandName);
                }
            }
        }

        /// <summary>
        /// 判断指定的 Command 是否已存在
        /// </summary>
        /// <param name="commandName"></param>
        /// <returns></returns>
        public static bool Exists(string commandName)
        {
            // A name whose handlers were all removed one by one still counts as existing, because
            // Delete with a handler leaves the empty list in place.
            if (_commandDic.ContainsKey(commandName)
                || _commandDicWithParam.ContainsKey(commandName)
                || _commandDicWithCallback.ContainsKey(commandName)
            )
            {
                return true;
            }
            return false;
        }
    }
}
