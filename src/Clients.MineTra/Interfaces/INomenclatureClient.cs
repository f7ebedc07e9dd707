/*
 * Declares uploads of category and item parameters, each returning the raw RestResponse.
 */
using Clients.MineTra.Models.Params;
using RestSharp;

namespace Clients.MineTra.Interfaces
{
    public interface INomenclatureClient
    {
        RestResponse SendCategories(CategoriesParam categories);
        RestResponse SendItems(ItemsParam items);
    }
}
