using Newtonsoft.Json;

namespace Clients.MineTra.Models.Response
{
    /// <summary>
    /// Статус точки
    /// </summary>
    public class StatusData
    {
        /// <summary>
        /// ИД точки
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Требуемое время паузы в минутах
        /// </summary>
        [JsonProperty("paused_for")]
        public int PausedFor { get; set; }

        /// <summary>
        /// Требуемое время буста в минутах
        /// </summary>
        [JsonProperty("boosted_for")]
        public int BoostedFor { get; set; }

        /// <summary>
        /// Коэффициент ускорения
        /// </summary>
        [JsonProperty("boost_ratio")]
        public float BoostRatio { get; set; }
    }
}
