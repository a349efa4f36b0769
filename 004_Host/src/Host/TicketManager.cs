/*
 * Keeps one ProductTicketManager for each key in AppConfig.AppProductKeys. All of them are built
 * once in the constructor and share the log delegate and a single system tag. Every lookup goes
 * through Find, which upper-cases the requested key. When a key is unknown, the public methods
 * return a failure state or result, an empty subject, or null instead of throwing. Close closes
 * all managers.
 */
using System;
using System.Collections.Generic;
using LordaLia.TicketServer;

namespace PrivaFen
{
    /// <summary>
    /// Результат обновления тикета
    /// </summary>
    internal class TicketUpdateResult
    {
        public bool IsOk { get; set; }
        public string ErrorMessage { get; set; }
        public int MaximumCalcCount { get; set; }
    }

    /// <summary>
    /// Менеджер тикетов: один ProductTicketManager на каждый ключ продукта
    /// </summary>
    internal class TicketManager
    {
        /// <summary>
        /// Stored keys are taken exactly as they appear in AppProductKeys, but Find upper-cases the
        /// request, so an entry can only be reached through its upper-case form.
        /// </summary>
        private readonly Dictionary<string, ProductTicketManager> _managers = new Dictionary<string, ProductTicketManager>();

        public TicketManager(Action<string> log)
        {
            // The system tag is computed once here and shared by every product manager.
            string systemTag = SystemInfo.GetSystemInfo();
            foreach (string productKey in AppConfig.AppProductKeys)
            {
                // If AppProductKeys contains a duplicate key, the later manager replaces the
                // earlier one.
                _managers[productKey] = new ProductTicketManager(productKey, log, systemTag);
            }
        }

        private ProductTicketManager Find(string productKey)
        {
            ProductTicketManager manager;
            // A null key is treated as an empty string. For example, "abc" is looked up as "ABC",
            // and a missing entry leaves manager null.
            _managers.TryGetValue((productKey ?? string.Empty).ToUpperInvariant(), out manager);
            return manager;
        }

        public ProductManagerState IsReady(InstanceInfo instInfo)
        {
            var manager = Find(instInfo.ProductKey);
            if (manager == null)
                return new ProductManagerState(false, "Unknown product key: " + instInfo.ProductKey);
            return new ProductManagerState(manager.IsOk, manager.InitError);
        }

        public TicketUpdateResult UpdateTicket(InstanceInfo instInfo)
        {
            var manager = Find(instInfo.ProductKey);
            if (manager == null)
                return new TicketUpdateResult { IsOk = false, ErrorMessage = "Unknown product key: " + instInfo.ProductKey };

            string errorMsg;
            bool isOk = manager.UpdateTicket(instInfo, out errorMsg);
            // MaximumCalcCount is read after the update, so it reflects the manager's value after
            // the call, even when the update failed.
            return new TicketUpdateResult { IsOk = isOk, ErrorMessage = errorMsg, MaximumCalcCount = manager.MaximumCalcCount };
        }

        public string GetTicketClientLicenseSubject(string productKey)
        {
            var manager = Find(productKey);
            // Returns an empty string both when the product key is unknown and when the manager
            // has no license.
            return manager != null && manager.License != null ? manager.License.Subject : string.Empty;
        }

        public BehaviorData GetBehaviorData(string productKey)
        {
            var manager = Find(productKey);
            // Null means no behaviour data is available for this key, including when the key is
            // unknown.
            return manager != null ? manager.GetBehaviorData(productKey) : null;
        }

        public void Close()
        {
            foreach (var manager in _managers.Values)
                manager.Close();
        }
    }
}
