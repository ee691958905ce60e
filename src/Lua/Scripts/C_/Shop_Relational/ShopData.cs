/*
 * Holds the state of one shop as plain fields: identity, unlock and upgrade prices, level,
 * per-second and per-cycle earnings with and without investment, cycle time, and several bonus
 * multipliers stored as LargeValue. The only behaviour is in the five buffer-list properties and
 * Clear. Each list property returns its backing list directly. Assigning null empties the current
 * list in place, and assigning any other list makes that instance the backing store, so a getter
 * never returns null. Clear then empties all five lists through those getters.
 */
using System.Collections.Generic;

namespace valsano
{
    public class ShopData
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int ID;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 解锁价格
        /// </summary>
        public valsano.Core.LargeValue UnLockMoney;

        /// <summary>
        /// 升级价格
        /// </summary>
        public valsano.Core.LargeValue UpLevelPrice;
       
        /// <summary>
        /// 等级
        /// </summary>
        private int _level;
        
        /// <summary>
        /// 等级
        /// </summary>
        public int Level
        {
            get;set;
        }

        /// <summary>
        /// 赚钱速度
        /// </summary>
        public valsano.Core.LargeValue EarningsPerSecond;

        /// <summary>
        /// 无投资时的赚钱速度
        /// </summary>
        public valsano.Core.LargeValue EarningsPerSecondWithoutInverst;

        /// <summary>
        /// 价格
        /// </summary>
        public valsano.Core.LargeValue Price {
            get;set;
        }

        /// <summary>
        /// 没有经过投资时的价格
        /// </summary>
        public valsano.Core.LargeValue PriceWithoutWithoutInvest {
            get;set;
        }

        /// <summary>
        /// 耗时
        /// </summary>
        public double CycleTime;
        public double DefaultCycleTime;

        /// <summary>
        /// 首次初始化价格
        /// </summary>
        public valsano.Core.LargeValue InitialPrice {
            get;set;
        }

        /// <summary>
        /// 等级数据
        /// </summary>
        public Dictionary<int, LevelData> LevelDataDic = new Dictionary<int, LevelData>();

        /// <summary>
        /// The backing lists start empty and non-null, and the property setters below only ever
        /// replace them with another non-null list.
        /// </summary>
        private List<TargetBuffer> _targetBuffers = new List<TargetBuffer>();
        private List<ExpandBuffer> _expandBuffers = new List<ExpandBuffer>();
        private List<InvestmentBuffer> _investmentBuffers = new List<InvestmentBuffer>();
        private List<AchievementBuffer> _achievementBuffers = new List<AchievementBuffer>();
        private List<HaiTianPartyBuffer> _haiTianPartyBuffers = new List<HaiTianPartyBuffer>();

        /// <summary>
        /// 每次升级都要累计消耗
        /// </summary>
        public valsano.Core.LargeValue UpgradeCost = (valsano.Core.LargeValue)0;

        /// <summary>
        /// 升级次数
        /// </summary>
        public int UpgradeTimes=1;

        /// <summary>
        /// 升级步长
        /// </summary>
        public int UpgradeStep=1;

        /// <summary>
        /// 是否未解锁
        /// </summary>
        public bool IsLock;

        /// <summary>
        /// 基础收益，同时是解锁价格，每升一级加上 LevelMoney
        /// </summary>
        public valsano.Core.LargeValue DefaultGain;

        /// <summary>
        /// 每升一级增加的基础收益
        /// </summary>
        public valsano.Core.LargeValue LevelMoney;

        /// <summary>
        /// 每个周期的收益
        /// </summary>
        public valsano.Core.LargeValue Gain;

        /// <summary>
        /// 无投资时每个周期的收益
        /// </summary>
        public valsano.Core.LargeValue GainWithoutInverst;

        /// <summary>
        /// 目标加成
        /// </summary>
        public TargetBuffer TargetBuffer = new TargetBuffer();

        /// <summary>
        /// 扩张加成
        /// </summary>
        public valsano.Core.LargeValue ExpandBuffer = 1;

        /// <summary>
        /// 投资加成
        /// </summary>
        public valsano.Core.LargeValue InverstBuffer = 1;

        /// <summary>
        /// 成就加成
        /// </summary>
        public valsano.Core.LargeValue SuccessEffortBuffer = 1;

        /// <summary>
        /// 败家天团加成
        /// </summary>
        public int BaiJiaTianTuanBuffer = 1;

        /// <summary>
        /// The getter hands out the live list, so a caller who adds or removes entries changes this
        /// shop's data directly.
        /// </summary>
        public List<TargetBuffer> TargetBufferList
        {
            get
            {
                return _targetBuffers;
            }
            // A non-null value is stored by reference, not copied, so later changes the caller
            // makes to that list also show up here.
            set
            {
                // 如果设置为空，则清空列表值
                if (value == null)
                {
                    // Null clears whatever list is currently held rather than replacing it. If
                    // that list came from a caller, the caller's list is emptied too.
                    _targetBuffers.Clear();
                }
                else
                {
                    _targetBuffers = value;
                }
            }
        }
        /// <summary>
        /// Follows the same rule as TargetBufferList: null clears the current list in place, and
        /// any other value replaces the reference.
        /// </summary>
        public List<ExpandBuffer> ExpandBufferList
        {
            get
            {
                return _expandBuffers;
            }
            set
            {
                if (value == null)
                {
                    _expandBuffers.Clear();
                }
                else
                {
                    _expandBuffers = value;
                }
            }
        }
        /// <summary>
        /// Follows the same null-clears, otherwise-replace rule as the other buffer lists.
        /// </summary>
        public List<InvestmentBuffer> InvestmentBufferList
        {
            get
            {
                return _investmentBuffers;
            }
            set
            {
                if (value == null)
                {
                    _investmentBuffers.Clear();
                }
                else
                {
                    _investmentBuffers = value;
                }
            }
        }
        /// <summary>
        /// Follows the same null-clears, otherwise-replace rule as the other buffer lists.
        /// </summary>
        public List<AchievementBuffer> AchievementBufferList
        {
            get
            {
                return _achievementBuffers;
            }
            set
            {
                if (value == null)
                {
                    _achievementBuffers.Clear();
                }
                else
                {
                    _achievementBuffers = value;
                }
            }
        }
        
        /// <summary>
        /// Follows the same null-clears, otherwise-replace rule as the other buffer lists.
        /// </summary>
        public List<HaiTianPartyBuffer> HaiTianPartyBufferList
        {
            get
            {
                return _haiTianPartyBuffers;
            }
            set
            {
                if (value == null)
                {
                    _haiTianPartyBuffers.Clear();
                }
                else
                {
                    _haiTianPartyBuffers = value;
                }
            }
        }
        
        /// <summary>
        /// Empties only the five buffer lists, clearing them in place through their getters. The
        /// single TargetBuffer, the multiplier fields, prices and level are left untouched, and any
        /// list that is shared with a caller is emptied for that caller as well.
        /// </summary>
        public void Clear()
        {
            HaiTianPartyBufferList.Clear();
            AchievementBufferList.Clear();
            InvestmentBufferList.Clear();
            ExpandBufferList.Clear();
            TargetBufferList.Clear();                      
        }      
    }
}
