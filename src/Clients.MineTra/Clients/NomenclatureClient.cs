using Clients.MineTra.Base;
using Clients.MineTra.Interfaces;
using Clients.MineTra.Models;
using Clients.MineTra.Models.Params;
using Clients.General.Extensions;
using LazyCache;
using RestSharp;
using Serilog;
using System;

namespace Clients.MineTra.Clients
{
    /// <summary>
    /// Клиент для взаимодействия с плагином Plugin.Restaurant на кухне из iiko.Front 
    /// </summary>
    public class NomenclatureClient : BaseClient, INomenclatureClient
    {
        private const string UriPathApiCategories = "api/v1/plugins/menu/categories";
        private const string UriPathApiItems = "api/v1/plugins/menu/items";

        public NomenclatureClient(MineTraConfig mineTraConfig, ILogger logger, IAppCache appCache = null) : base(mineTraConfig, logger, appCache) { }

        /// <summary>
        /// Отправить категории
        /// </summary>
        /// <param name="categories">Параметры для отправки списка категорий</param>
        public RestResponse SendCategories(CategoriesParam categories)
        {
            try
            {
                // A blank token, or one equal to Guid.Empty.ToString(), means nothing is sent. The
                // response then carries only a message, with ErrorException null and no status
                // code.
                if (string.IsNullOrWhiteSpace(this.MineTraConfig.Token) || this.MineTraConfig.Token == Guid.Empty.ToString())
                {
                    return new RestResponse()
                    {
                        ErrorMessage = "Плагин не настроен, отправка категорий не произведена"
                    };
                }

                // The whole CategoriesParam is the PUT body. The model requires a new request_id
                // for every send.
                var request = new RestRequest { Resource = UriPathApiCategories, Method = Method.Put }
                              .AddJsonBody(categories);
                return RestClient.Execute(request, Logger);
            }
            // Пробрасываем TimeoutException, чтобы код наруже смог сделать несколько попыток
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "An error occurred while sending categories: {ErrorMessage}", exc.Message);
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage = exc.Message
                };
            }
        }

        /// <summary>
        /// Отправить блюда
        /// </summary>
        /// <param name="items">Параметры для отправки списка блюд</param>
        public RestResponse SendItems(ItemsParam items)
        {
            try
            {
                // This is the same unconfigured-token check as SendCategories. Keep both in step,
                // since neither sends anything when it matches.
                if (string.IsNullOrWhiteSpace(this.MineTraConfig.Token) || this.MineTraConfig.Token == Guid.Empty.ToString())
                {
                    return new RestResponse()
                    {
                        ErrorMessage = "Плагин не настроен, отправка блюд не произведена"
                    };
                }

                var request = new RestRequest
                              {
                                  Resource = UriPathApiItems,
                                  Method   = Method.Put
                              };
                // The full item list goes in a single PUT body, so a large menu is one request.
                request.AddJsonBody(items);
                return RestClient.Execute(request, Logger);
            }
            // Пробрасываем TimeoutException, чтобы код наруже смог сделать несколько попыток
            catch (TimeoutException)
            {
                throw;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "An error occurred while sending items: {ErrorMessage}", exc.Message);
                return new RestResponse()
                {
                    ErrorException = exc,
                    ErrorMessage = exc.Message
                };
            }
        }
    }
}
