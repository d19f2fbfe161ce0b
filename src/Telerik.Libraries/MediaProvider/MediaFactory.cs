/*
 * Builds IMedia clients from the default entry of the media provider section. The static
 * constructor creates the configured type once as a template that holds ApiKey and BaseUrl. Create
 * then makes a new instance of that type for each caller and sets that caller's username and
 * password on it, so no two clients share credentials.
 */
using System;
using Telerik.Libraries.MediaProvider.Configuration;

namespace Telerik.Libraries.MediaProvider
{
    public class MediaFactory
    {
        static readonly IMedia _mediaProvider;

        static MediaFactory()
        {
            var current = MediaProviderSection.Current.DefaultProvider;
            _mediaProvider = Activator.CreateInstance(
                                        System.Type.GetType(current.Type),
                                        null) as IMedia;
            _mediaProvider.ApiKey = current.ApiKey;
            _mediaProvider.BaseUrl = current.BaseUrl;
        }

        internal static IMedia Create(string username, string password)
        {
            // When no template exists, the null template is returned.
            if (_mediaProvider != null)
            {
                IMedia media = Activator.CreateInstance(_mediaProvider.GetType()) as IMedia;
                media.ApiKey = _mediaProvider.ApiKey;
                media.BaseUrl = _mediaProvider.BaseUrl;
                media.Username = username;
                media.Password = password;
                return media;
            }
            return _mediaProvider;
        }
    }
}
