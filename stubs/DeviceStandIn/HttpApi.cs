// Stand-in for the devices' HTTP interface on port 80: profile, file upload, restart, serial
// settings, Wi-Fi signal and network settings, all behind HTTP Basic auth (a wrong account or
// password gets 401); and the device's web page /config, its login form, which a browser loads
// without credentials.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace DeviceStandIn
{
    static class HttpApi
    {
        public static WebApplication Build(IReadOnlyDictionary<IPAddress, Device> devices)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                foreach (IPAddress address in devices.Keys)
                    kestrel.Listen(address, 80);
                foreach (Device device in devices.Values)
                    if (device.WebPort != 80)
                        kestrel.Listen(device.Address, device.WebPort);
            });
            var app = builder.Build();
            app.Use(async (ctx, next) =>
            {
                Device device = devices[ctx.Connection.LocalIpAddress.MapToIPv4()];
                ctx.Items[typeof(Device)] = device;
                if (ctx.Request.Path == "/config" || Authorized(device, ctx.Request.Headers.Authorization))
                    await next(ctx);
                else
                {
                    ctx.Response.StatusCode = 401;
                    ctx.Response.Headers.WWWAuthenticate = "Basic realm=\"" + device.Model + "\"";
                }
                Console.WriteLine($"{device.Address}:{ctx.Connection.LocalPort} {ctx.Request.Method} {ctx.Request.Path} -> {ctx.Response.StatusCode} {ctx.Items["note"]}".TrimEnd());
            });

            app.MapGet("/config", ctx =>
            {
                Device device = Of(ctx);
                string model = WebUtility.HtmlEncode(device.Model);
                ctx.Response.ContentType = "text/html";
                return ctx.Response.WriteAsync($"<!DOCTYPE html><html><head><title>{model}</title></head><body><h1>{model}</h1>"
                    + "<p>Account <input id=\"ACT0\"></p><p>Password <input id=\"PWD0\" type=\"password\"></p><button id=\"APY0\">Login</button></body></html>");
            });
            app.MapGet("/profile", ctx =>
            {
                Device device = Of(ctx);
                var profile = new { Id = device.Model, device.FwVer };
                if (device.Profile == "slot")
                    return NotFound(ctx);
                return Json(ctx, device.Profile == "dev" ? new { Dev = new[] { profile } } : profile);
            });
            app.MapGet("/profile/slot_0", ctx =>
            {
                Device device = Of(ctx);
                return device.Profile == "slot" ? Json(ctx, new { Id = device.Model, device.FwVer }) : NotFound(ctx);
            });
            app.MapPost("/file_xfer", async ctx => await ReceiveUpload(ctx, Of(ctx)));
            app.MapMethods("/control", new[] { "PATCH" }, async ctx =>
            {
                Device device = Of(ctx);
                JsonElement body = await ReadJson(ctx);
                if (body.ValueKind != JsonValueKind.Object || !body.TryGetProperty("Rst", out JsonElement rst) || !rst.TryGetInt32(out int value))
                {
                    ctx.Response.StatusCode = 400;
                    return;
                }
                lock (device.Lock)
                {
                    if (value == 1)
                        device.Restarts++;
                    ctx.Items["note"] = $"Rst={value} restarts={device.Restarts}";
                }
            });
            app.MapMethods("/serial_config/{port}", new[] { "PATCH" }, async ctx =>
            {
                Device device = Of(ctx);
                string port = (string)ctx.Request.RouteValues["port"];
                JsonElement body = await ReadJson(ctx);
                if (body.ValueKind != JsonValueKind.Object || !body.TryGetProperty("BR", out JsonElement br) || !br.TryGetInt32(out int value))
                {
                    ctx.Response.StatusCode = 400;
                    return;
                }
                lock (device.Lock)
                    device.SerialBaudrate[port] = value;
                ctx.Items["note"] = $"BR={value}";
            });
            app.MapGet("/serial_config/{port}", ctx =>
            {
                Device device = Of(ctx);
                lock (device.Lock)
                    return device.SerialBaudrate.TryGetValue((string)ctx.Request.RouteValues["port"], out int br)
                        ? Json(ctx, new { BR = br }) : NotFound(ctx);
            });
            app.MapGet("/wlan_value", ctx =>
            {
                Device device = Of(ctx);
                lock (device.Lock)
                    return Json(ctx, new { device.Rssi, ISSID = Encoding.ASCII.GetString(device.Wifi, 0x06 - 4, device.Wifi[0x05 - 4]) });
            });
            app.MapGet("/net_basic", ctx =>
            {
                Device device = Of(ctx);
                lock (device.Lock)
                    return Json(ctx, new
                    {
                        MAC = BitConverter.ToString(device.Mac),
                        DHCP = device.EthernetMode == 1 ? 1 : 0,
                        IP = new IPAddress(device.Ip).ToString(),
                        Msk = new IPAddress(device.Mask).ToString(),
                        GW = new IPAddress(device.Gateway).ToString()
                    });
            });
            return app;
        }

        /// <summary>POST /file_xfer: keeps the multipart file (parts length, type 0/4/10, file) and its
        /// type and name; false, with 400, when the parts do not fit.</summary>
        internal static async Task<bool> ReceiveUpload(HttpContext ctx, Device device)
        {
            IFormCollection form = await ctx.Request.ReadFormAsync();
            IFormFile file = form.Files["file"];
            if (file == null || !int.TryParse(form["type"], out int type) || (type != 0 && type != 4 && type != 10)
                || !long.TryParse(form["length"], out long length) || length != file.Length)
            {
                ctx.Response.StatusCode = 400;
                ctx.Items["note"] = $"refused: type={form["type"]} length={form["length"]} file={file?.Length}";
                return false;
            }
            var content = new MemoryStream();
            await file.CopyToAsync(content);
            lock (device.Lock)
            {
                device.UploadType = type;
                device.UploadName = file.FileName;
                device.Upload = content.ToArray();
            }
            ctx.Items["note"] = $"type={type} name={Path.GetFileName(file.FileName)} length={length} received={content.Length}";
            return true;
        }

        private static Device Of(HttpContext ctx)
        {
            return (Device)ctx.Items[typeof(Device)];
        }

        internal static bool Authorized(Device device, string header)
        {
            const string Basic = "Basic ";
            if (header == null || !header.StartsWith(Basic, StringComparison.OrdinalIgnoreCase))
                return false;
            try
            {
                return Encoding.ASCII.GetString(Convert.FromBase64String(header.Substring(Basic.Length).Trim()))
                    == device.Account + ":" + device.Password;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static async Task<JsonElement> ReadJson(HttpContext ctx)
        {
            string text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
            try
            {
                return JsonDocument.Parse(text).RootElement;
            }
            catch (JsonException)
            {
                return default;
            }
        }

        private static Task Json(HttpContext ctx, object value)
        {
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(JsonSerializer.Serialize(value));
        }

        private static Task NotFound(HttpContext ctx)
        {
            ctx.Response.StatusCode = 404;
            return Task.CompletedTask;
        }
    }
}
