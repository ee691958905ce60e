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
        static object _commandDic_lock_obj = new object();
        static Dictionary<string, List<Action>> _commandDic = new Dictionary<string, List<Action>>();
        static Dictionary<string, List<Action<object>>> _commandDicWidthParam = new Dictionary<string, List<Action<object>>>();
        static Dictionary<string, List<Action<Action<object>>>> _commandDicWidthCallback = new Dictionary<string, List<Action<Action<object>>>>();

        static Dictionary<string, List<Action<Action>>> _commandDicWidthCallbackNotArgs = new Dictionary<string, List<Action<Action>>>();

        private static MainCommand _instance;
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
            lock (_commandDic_lock_obj)
            {
                if (!_commandDicWidthParam.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                if (_commandDicWidthParam[commandName].Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

                _commandDicWidthParam[commandName].ForEach((Action<object> action) =>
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
                if (!_commandDicWidthCallbackNotArgs.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                List<Action<Action>> _List = _commandDicWidthCallbackNotArgs[commandName];

                if (_List == null || _List.Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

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
                if (!_commandDicWidthCallback.ContainsKey(commandName))
                {
                    Debug.LogWarning("不存在 Command：" + commandName);
                    return;
                }

                if (_commandDicWidthCallback[commandName].Count == 0)
                {
                    Debug.LogWarning("已存在 Command：" + commandName + "，但未注册关联任何回调动作");
                    return;
                }

                for (int i = 0; i < _commandDicWidthCallback[commandName].Count; i++)
                {
                    _commandDicWidthCallback[commandName][i](callback);
                }
            }

        }






        public static void Register(string commandName, Action<System.Action> action)
        {
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWidthCallbackNotArgs.ContainsKey(commandName))
                {
                    if (_commandDicWidthCallbackNotArgs[commandName] != null && _commandDicWidthCallbackNotArgs[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDicWidthCallbackNotArgs[commandName] = new List<Action<Action>>();
                }

                _commandDicWidthCallbackNotArgs[commandName].Add(action);
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Register(string commandName, Action action)
        {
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
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWidthParam.ContainsKey(commandName))
                {
                    if (_commandDicWidthParam[commandName] != null && _commandDicWidthParam[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDicWidthParam[commandName] = new List<Action<object>>();
                }

                _commandDicWidthParam[commandName].Add(action);
            }
        }


        /// <summary>
        ///  注册命令，同时接受带参数回调，调用此命令时需要提供回调进行逻辑确认
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="action"></param>
        public static void Register(string commandName, Action<Action<object>> action)
        {
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWidthCallback.ContainsKey(commandName))
                {
                    if (_commandDicWidthCallback[commandName] != null && _commandDicWidthCallback[commandName].Contains(action))
                    {
                        Debug.LogWarning("已注册 Command：" + commandName + " action:" + action.Method.Name);
                        return;
                    }
                }
                else
                {
                    _commandDicWidthCallback[commandName] = new List<Action<Action<object>>>();
                }

                _commandDicWidthCallback[commandName].Add(action);
            }
        }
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

                if (_commandDicWidthParam.ContainsKey(commandName))
                {
                    _commandDicWidthParam.Remove(commandName);
                    has = true;
                }

                if (_commandDicWidthCallback.ContainsKey(commandName))
                {
                    _commandDicWidthCallback.Remove(commandName);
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
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWidthParam.ContainsKey(commandName))
                {
                    if (_commandDicWidthParam[commandName] != null)
                    {
                        var _List = _commandDicWidthParam[commandName];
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
            lock (_commandDic_lock_obj)
            {
                if (_commandDicWidthCallback.ContainsKey(commandName))
                {
                    if (_commandDicWidthCallback[commandName] != null)
                    {
                        var _List = _commandDicWidthCallback[commandName];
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
            if (_commandDic.ContainsKey(commandName)
                || _commandDicWidthParam.ContainsKey(commandName)
                || _commandDicWidthCallback.ContainsKey(commandName)
            )
            {
                return true;
            }
            return false;
        }
    }
}
