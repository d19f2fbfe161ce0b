/*
 * Stores library binaries as objects in an Amazon S3 bucket through the ThreeSharp client.
 * Initialize must run first, because it fills the key, secret, bucket and URL-prefix fields that
 * every other call reads. Init makes sure the bucket exists. Create uploads bytes as a publicly
 * readable object and returns its URL, GetContentByID reads the object back and Delete removes it.
 * All three build the same object key, libraryType, a slash, then the 32 hex digits of the library
 * id.
 */
using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Diagnostics;
using System.Net;
using Affirma.ThreeSharp;
using Affirma.ThreeSharp.Model;
using System.Xml;
using Affirma.ThreeSharp.Query;

namespace Telerik.Libraries.AmazonStorage
{
    public sealed class AmazonStorageProvider : StorageProvider
    {
        /// <summary>
        /// Shared by all instances in the process; Init takes it so only one thread at a time
        /// checks for the bucket and creates it.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// Static flag that lets Init skip the remote check. It turns true only after this process
        /// has created the bucket, so if the bucket already existed, every Init still queries the
        /// service under the lock.
        /// </summary>
        private static bool _isBucketCreated = false;


        /// <summary>
        /// Base of the URLs Create returns; trailing slashes are trimmed before the bucket, type
        /// and id are appended.
        /// </summary>
        private string _downloadUrlPrefix;
        private string _accessKey;
        private string _secretAccessKey;
        private string _bucketName;

        /// <summary>
        /// Stores the four required settings after base.Initialize has run; a missing or empty
        /// downloadUrlPrefix, accessKey, secretAccessKey or bucketName throws ProviderException.
        /// </summary>
        [DebuggerStepThrough]
        public override void Initialize(string name, NameValueCollection config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            if (string.IsNullOrEmpty(name))
            {
                name = "AmazonStorageProvider";
            }

            // Remove comes before Add because NameValueCollection.Add appends a second value to an
            // existing key rather than replacing it.
            if (string.IsNullOrEmpty(config["description"]))
            {
                config.Remove("description");
                config.Add("description", "AmazonStorageProvider");
            }

            base.Initialize(name, config);

            _downloadUrlPrefix = config["downloadUrlPrefix"];
            if (string.IsNullOrEmpty(_downloadUrlPrefix))
            {
                throw new ProviderException("Empty or missing downloadUrlPrefix.");
            }

            _accessKey = config["accessKey"];
            if (string.IsNullOrEmpty(_accessKey))
            {
                throw new ProviderException("Empty or missing accessKeyID.");
            }

            _secretAccessKey = config["secretAccessKey"];
            if (string.IsNullOrEmpty(_secretAccessKey))
            {
                throw new ProviderException("Empty or missing secretAccessKey.");
            }

            _bucketName = config["bucketName"];
            if (string.IsNullOrEmpty(_bucketName))
            {
                throw new ProviderException("Empty or missing bucketName.");
            }
        }

        /// <summary>
        /// Lists the named bucket and returns true when the response XML has a Name element whose
        /// text equals name, ignoring case; a document without a root or without a match gives
        /// false.
        /// </summary>
        private bool BucketExists(string name)
        {
            IThreeSharp service = CreateProxyInstance();
            using (BucketListRequest request = new BucketListRequest(name))
            {
                using (BucketListResponse response = service.BucketList(request))
                {
                    XmlDocument xDoc = response.StreamResponseToXmlDocument();
                    if (xDoc.DocumentElement != null)
                    {
                        XmlNodeList nameElement = xDoc.DocumentElement.GetElementsByTagName("Name");
                        foreach (XmlNode node in nameElement)
                        {
                            if (node is XmlElement)
                            {
                                XmlElement nameNode = ((XmlElement)node);
                                if (string.Compare(nameNode.InnerText, name, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                };
            }

            return false;
        }

        /// <summary>
        /// The flag is read outside the lock so later calls can skip locking once the bucket
        /// exists. The existence check runs inside the lock so two threads cannot both add the
        /// bucket. Any status other than 200 throws and leaves the flag false.
        /// </summary>
        [DebuggerStepThrough]
        public override void Init(string libraryType)
        {
            if (!_isBucketCreated)
            {
                lock (_lock)
                {
                    if (!BucketExists(this._bucketName))
                    {
                        IThreeSharp service = CreateProxyInstance();
                        using (BucketAddRequest request = new BucketAddRequest(this._bucketName))
                        {
                            using (BucketAddResponse response = service.BucketAdd(request))
                            {
                                if (response.StatusCode != HttpStatusCode.OK)
                                {
                                    throw new Exception("Opps. failed to create bucket");
                                }
                                _isBucketCreated = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: a prefix of "media/" and type "Images" give "media/{bucket}/Images/" followed
        /// by the hex digits of libraryId. An exception from the upload reaches the caller and no
        /// URL is returned.
        /// </summary>
        public override string Create(string libraryType, Guid libraryId, byte[] content, string contentType)
        {
            string url = _downloadUrlPrefix.TrimEnd(new char[]
                                                        {
                                                            '/'
                                                        });
            url = url + "/{0}/{1}/{2}";

            try
            {
                // Removing the hyphens from the 36-character Guid text leaves 32 hex digits;
                // Delete and GetContentByID must derive the same string to find the object.
                string guid = libraryId.ToString().Replace("-", string.Empty);
                string path = this.CombinePath(libraryType, guid);

                IThreeSharp service = this.CreateProxyInstance();
                using (ObjectAddRequest request = new ObjectAddRequest(this._bucketName, path))
                {
                    request.Headers.Add("Content-Type", contentType);
                    // Public read is what lets the returned download URL work without credentials.
                    request.Headers.Add("x-amz-acl", "public-read");

                    request.MetaData.Add("Content-Type", contentType);
                    request.MetaData.Add("Content-Length", content.LongLength.ToString());

                    request.LoadStreamWithBytes(content);

                    using (ObjectAddResponse response = service.ObjectAdd(request))
                    {
                        url = string.Format(url, _bucketName, libraryType, guid);
                    }
                }
            }
            catch
            {
                throw;
            }

            return url;
        }

        /// <summary>
        /// Returns true only for a 204 No Content answer; any other status and any exception give
        /// false.
        /// </summary>
        public override bool Delete(string libraryType, Guid libraryId)
        {
            try
            {
                string path = this.CombinePath(libraryType, libraryId.ToString().Replace("-", string.Empty));
                IThreeSharp service = this.CreateProxyInstance();

                using (ObjectDeleteRequest request = new ObjectDeleteRequest(this._bucketName, path))
                {
                    using (ObjectDeleteResponse response = service.ObjectDelete(request))
                    {
                        if (response.StatusCode == HttpStatusCode.NoContent)
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// retryCount starts at 1 and the loop runs while it is below 3, so there are at most two
        /// attempts. Two empty reads return null or an empty array. An exception on the first
        /// attempt is retried; an exception on the second attempt is rethrown.
        /// </summary>
        public override byte[] GetContentByID(string libraryType, Guid libraryId)
        {
            string path = this.CombinePath(libraryType, libraryId.ToString().Replace("-", string.Empty));
            byte[] content = null;
            int retryCount = 1;
            IThreeSharp service = CreateProxyInstance();

            while ((content == null || content.Length == 0) && retryCount < 3)
            {
                try
                {
                    using (ObjectGetRequest request = new ObjectGetRequest(this._bucketName, path))
                    {
                        using (ObjectGetResponse response = service.ObjectGet(request))
                        {
                            content = response.StreamResponseToBytes();
                        }
                    }
                    if (content == null || content.Length == 0)
                    {
                        retryCount++;
                    }
                }
                catch
                {
                    retryCount++;
                    if (retryCount == 3)
                    {
                        throw;
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Builds a new client on each call from the keys that Initialize stored.
        /// </summary>
        [DebuggerStepThrough]
        private IThreeSharp CreateProxyInstance()
        {
            IThreeSharp service = new ThreeSharpQuery(new ThreeSharpConfig
            {
                AwsAccessKeyID = _accessKey,
                AwsSecretAccessKey = _secretAccessKey
            });

            return service;
        }

        /// <summary>
        /// Joins with one slash and trims nothing, so "a/" and "b" give "a//b".
        /// </summary>
        [DebuggerStepThrough]
        private string CombinePath(string path1, string path2)
        {
            return path1 + "/" + path2;
        }
    }
}
