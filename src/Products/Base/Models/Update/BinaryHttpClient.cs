/*
 * Downloads a URL's body as bytes with a new HttpClient for each call. A failed request, a
 * non-success status (EnsureSuccessStatusCode throws) or any other exception yields null.
 */
using System.Threading.Tasks;
using System.Net.Http;
using System;

namespace IxviDor.Products.Base.Models.Update
{
    public class BinaryHttpClient
    {

        public async Task<byte[]> FetchFrom(string url)
        {
            using var httpClient = new HttpClient();

            try
            {
                HttpResponseMessage response = await httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
