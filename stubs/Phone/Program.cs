// Starts the app on the phone stand-in. MOMENTS_PHONE names the phone's folder (properties and
// camera pictures); MOMENTS_SERVER the gallery server.
using System;

new Phone.PhoneHost(Environment.GetEnvironmentVariable("MOMENTS_PHONE") ?? "phone-data", Console.In, Console.Out).Run();
