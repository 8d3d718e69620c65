/*
 * Lazily created singletons that register themselves in one shared list. Instance builds T on
 * first access and registers it. Initialize runs InitInstance once. ReleaseSingleton undoes that
 * and drops the instance, so the next access builds a fresh one.
 */
using System;
using System.Collections.Generic;

namespace Singleton.Data
{
    /// <summary>
    /// 생성된 싱글톤 데이터들의 목록. 각 싱글톤은 처음 생성될 때 등록됩니다.
    /// </summary>
    public abstract class SingletonData
    {
        /// <summary>
        /// Only ever added to, so a singleton rebuilt after release is pushed again beside its old
        /// entry.
        /// </summary>
        private static readonly List<SingletonData> _singletonList = new List<SingletonData>();

        protected string initInstanceError = string.Empty;

        protected static void PushSingleton(SingletonData _singleton)
        {
            if (null != _singleton)
            {
                _singletonList.Add(_singleton);
            }
        }

        public abstract bool Initialize();
        protected abstract void ReleaseSingleton();
    }

    /// <summary>
    /// 데이터, 매니저를 싱글톤으로 생성하여 사용하기 위한 클래스입니다.
    /// </summary> 
    public abstract class SingletonData<T> : SingletonData where T : class, new()
    {
        /// <summary>
        /// Each T gets its own copy of this static field.
        /// </summary>
        private static T m_instance = null;

        private bool _initialized = false;

        protected SingletonData()
        {
        }

        public static T Instance
        {
            get
            {
                if (null == m_instance)
                {
                    m_instance = Activator.CreateInstance<T>();
                    // If T does not derive from SingletonData, the cast yields null and nothing is
                    // registered.
                    SingletonData.PushSingleton(m_instance as SingletonData);
                }
                return m_instance;
            }
        }

        public override bool Initialize()
        {
            if (false == string.IsNullOrEmpty(initInstanceError))
            {
                return false;
            }

            // The flag is set before InitInstance runs, so only the first call runs it. Later
            // calls return true unless initInstanceError is set.
            if (false == _initialized)
            {
                _initialized = true;
                return InitInstance();
            }

            return true;
        }

        protected override void ReleaseSingleton()
        {
            if (_initialized)
            {
                _initialized = false;
                
                initInstanceError = string.Empty;

                ReleaseInstance();
            }

            m_instance = null;
        }

        protected abstract bool InitInstance();
        protected abstract void ReleaseInstance();
    }

}
