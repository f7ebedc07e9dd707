// Заглушка кухонного сервиса MineTra: настоящий сервер здесь недоступен.
// Обслуживает только маршруты, которые вызывают клиенты Clients.MineTra, и хранит присланное в памяти.
// Запуск: dotnet run --project stubs/MineTraServer -- --urls http://127.0.0.1:5080 --token <токен>
//         [--point-id <ИД точки>] [--update-menu-enabled true|false]
using System;
using System.Collections.Concurrent;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

MineTraServer.Create(args).Run();

/// <summary>
/// Состояние точки, которое хранит заглушка сервера
/// </summary>
public class MineTraServer
{
    private const string Api = "/api/v1/plugins/";
    private static readonly JsonSerializerOptions Readable = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public int PausedFor { get; private set; }
    public int BoostedFor { get; private set; }
    public double BoostRatio { get; private set; } = 1;
    public DateTime? LastPing { get; private set; }
    public ConcurrentDictionary<string, JsonNode> Orders { get; } = new ConcurrentDictionary<string, JsonNode>();
    public JsonArray Categories { get; private set; }
    public JsonArray Items { get; private set; }

    /// <summary>
    /// Создать сервер по аргументам командной строки (--urls, --token, --point-id, --update-menu-enabled)
    /// </summary>
    public static WebApplication Create(params string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var server = new MineTraServer();
        builder.Services.AddSingleton(server);
        var app = builder.Build();

        var token = app.Configuration["token"] ?? throw new ArgumentException("--token is required");
        var pointId = app.Configuration["point-id"] ?? "point-1";
        var updateMenuEnabled = app.Configuration.GetValue("update-menu-enabled", true);

        app.Use(async (context, next) =>
        {
            if (context.Request.Headers.Authorization != token)
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }

            await next(context);
        });

        app.MapPatch(Api + "restaurant/pause", (HttpContext context, JsonObject body) =>
            server.Change(context, "paused_for=" + (server.PausedFor = (int)body["paused_for"])));
        app.MapPatch(Api + "restaurant/resume", (HttpContext context) =>
            server.Change(context, "paused_for=" + (server.PausedFor = 0)));
        app.MapPatch(Api + "restaurant/boost", (HttpContext context, JsonObject body) =>
            server.Change(context, $"boosted_for={server.BoostedFor = (int)body["boosted_for"]} boost_ratio={server.BoostRatio = (double)body["boost_ratio"]}"));
        app.MapPatch(Api + "restaurant/unboost", (HttpContext context) =>
            server.Change(context, $"boosted_for={server.BoostedFor = 0} boost_ratio={server.BoostRatio = 1}"));
        app.MapGet(Api + "restaurant/status", (HttpContext context) =>
        {
            server.Change(context, "read");
            return Results.Json(new { id = pointId, paused_for = server.PausedFor, boosted_for = server.BoostedFor, boost_ratio = server.BoostRatio });
        });

        app.MapPut(Api + "orders/upsert_batch", (HttpContext context, JsonObject body) =>
        {
            if (body["orders"] is not JsonArray orders)
            {
                return Results.BadRequest("orders are required");
            }

            var added = 0;
            foreach (var order in orders)
            {
                added += server.Orders.TryAdd((string)order["id"], order) ? 1 : 0;
                server.Orders[(string)order["id"]] = order;
            }

            return server.Change(context, $"{added} orders inserted, {orders.Count - added} replaced: {orders.ToJsonString(Readable)}");
        });
        app.MapPut(Api + "menu/categories", (HttpContext context, JsonObject body) =>
            body["categories"] is JsonArray categories
                ? server.Change(context, $"{(server.Categories = categories).Count} categories: {categories.ToJsonString(Readable)}")
                : Results.BadRequest("categories are required"));
        app.MapPut(Api + "menu/items", (HttpContext context, JsonObject body) =>
            body["items"] is JsonArray items
                ? server.Change(context, $"{(server.Items = items).Count} items: {items.ToJsonString(Readable)}")
                : Results.BadRequest("items are required"));

        app.MapPatch(Api + "ping", (HttpContext context) =>
            server.Change(context, "pinged at " + (server.LastPing = DateTime.UtcNow)));
        app.MapGet(Api + "settings", (HttpContext context) =>
        {
            server.Change(context, "read");
            return Results.Json(new { id = pointId, update_menu_enabled = updateMenuEnabled });
        });

        return app;
    }

    /// <summary>
    /// Записать в консоль принятый запрос и что он изменил
    /// </summary>
    private IResult Change(HttpContext context, string what)
    {
        Console.WriteLine($"{context.Request.Method} {context.Request.Path}: {what}");
        return Results.Ok();
    }
}
