// Stand-in for the devices' HTTPS interface on port 443, which the Wi-Fi modules serve in download
// mode (FormWiseUDPOther's firmware upgrade and configuration import and export, UtClass.cs:617-765):
// POST /file_xfer (multipart parts length, type 0/4/10, file; the device keeps the file, and
// restarts out of download mode to take it) and GET /config_file.cfg (the configuration file last
// imported, else one written from its settings as key=value lines). Both need HTTP Basic auth: a
// wrong account or password gets 401 with {"Err":1000}, as the program parses it; out of download
// mode both get 503. The certificate is self-signed, made at start for the devices' addresses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace DeviceStandIn
{
    static class HttpsApi
    {
        public const int Port = 443;

        public static WebApplication Build(IReadOnlyDictionary<IPAddress, Device> devices)
        {
            X509Certificate2 certificate = Certificate(devices.Keys);
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                foreach (IPAddress address in devices.Keys)
                    kestrel.Listen(address, Port, listen => listen.UseHttps(certificate));
            });
            var app = builder.Build();
            app.Use(async (ctx, next) =>
            {
                Device device = devices[ctx.Connection.LocalIpAddress.MapToIPv4()];
                ctx.Items[typeof(Device)] = device;
                if (!HttpApi.Authorized(device, ctx.Request.Headers.Authorization))
                {
                    ctx.Response.StatusCode = 401;
                    await ctx.Response.WriteAsync("{\"Err\":1000}");
                }
                else if (!device.DownloadMode)
                    ctx.Response.StatusCode = 503;
                else
                    await next(ctx);
                Console.WriteLine($"{device.Address}:{Port} {ctx.Request.Method} {ctx.Request.Path} -> {ctx.Response.StatusCode} {ctx.Items["note"]}".TrimEnd());
            });

            app.MapPost("/file_xfer", async ctx =>
            {
                Device device = (Device)ctx.Items[typeof(Device)];
                if (await HttpApi.ReceiveUpload(ctx, device))
                    lock (device.Lock)
                    {
                        device.DownloadMode = false;
                        device.Restarts++;
                    }
            });
            app.MapGet("/config_file.cfg", async ctx =>
            {
                Device device = (Device)ctx.Items[typeof(Device)];
                byte[] config;
                lock (device.Lock)
                    config = device.UploadType == 4 || device.UploadType == 10 ? device.Upload : Encoding.ASCII.GetBytes(
                        $"Model={device.Model}\nFwVer={device.FwVer}\nMAC={BitConverter.ToString(device.Mac)}\nDHCP={device.EthernetMode}\n" +
                        $"IP={new IPAddress(device.Ip)}\nMask={new IPAddress(device.Mask)}\nGateway={new IPAddress(device.Gateway)}\nWebPort={device.WebPort}\n");
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Items["note"] = $"length={config.Length}";
                await ctx.Response.Body.WriteAsync(config);
            });
            return app;
        }

        private static X509Certificate2 Certificate(IEnumerable<IPAddress> addresses)
        {
            using RSA key = RSA.Create(2048);
            var request = new CertificateRequest("CN=DeviceStandIn", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            foreach (IPAddress address in addresses)
                names.AddIpAddress(address);
            request.CertificateExtensions.Add(names.Build());
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        }
    }
}
