/*
 * Caches system services by integer type. Each one is created on first request, given the stored
 * context, and destroyed together with the others.
 */
using System.Collections.Generic;
using WindowsFormsApplication2;

namespace BelnoFen
{
    class ServiceManager : Module
    {
        private ServiceManager()
        {
        }

        private static ServiceManager instance = null;
        public static ServiceManager GetInstance()
        {
            if (instance == null)
            {
                instance = new ServiceManager();
            }
            return instance;
        }

        Dictionary<int, Module> serviceInstanceList = new Dictionary<int, Module>();

        Context context = null;
        /// <summary>
        /// Must run before GetSystemService, since each service it creates receives the context
        /// held here; until then they get null.
        /// </summary>
        internal void DoCreate(Context context)
        {
            this.context = context;
        }
        internal override void DoDestory()
        {
            // Exceptions are swallowed, so each service is still destroyed even if an earlier one
            // throws.
            foreach (Module m in serviceInstanceList.Values)
            {
                try
                {
                    m.DoDestory();
                }
                catch
                {
                }
            }
            // Clearing the singleton makes the next GetInstance build a fresh, empty cache, while
            // the MotionService singleton itself is kept.
            instance = null;
        }

        public object GetSystemService(int serviceType)
        {
            Module service = null;
            if (serviceInstanceList.ContainsKey(serviceType))
            {
                return serviceInstanceList[serviceType];
            }
            // Only SERVICE_MOTION is known; any other key leaves service null and fails at DoCreate.
            switch (serviceType)
            {
                case SERVICE_MOTION:
                    service = MotionService.GetInstance();
                    break;
            }
            service.DoCreate(context);
            serviceInstanceList.Add(serviceType, service);
            return service;
        }
    }
}
