namespace Clients.MineTra.Models
{
    /// <summary>
    /// Конфигурация плагина MineTra
    /// </summary>
    public class MineTraConfig
    {
        /// <summary>
        /// Адрес сервера
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Токен доступа
        /// </summary>
        public string Token { get; set; }
    }
}
