using Newtonsoft.Json;

namespace Clients.MineTra.Models.Response
{
    /// <summary>
    /// Полученные настройки
    /// </summary>
    public class SettingsData
    {
        /// <summary>
        /// ИД точки
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Управление меню разрешено?
        /// </summary>
        [JsonProperty("update_menu_enabled")]
        public bool UpdateMenuEnabled { get; set; }
    }
}
