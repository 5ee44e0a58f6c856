// Stand-in for the outside GZip message encoder library (namespace Microsoft.Samples.GZipEncoder),
// written from its caller (050 CWcfServicesController.applyGZipBinding): a message encoding
// binding element wrapping an inner encoding (text or web), whose encoder gzips what the inner
// encoder writes and gunzips what it reads. Only the members the caller uses.
using System;
using System.IO;
using System.IO.Compression;
using System.ServiceModel.Channels;

namespace Microsoft.Samples.GZipEncoder
{
    public sealed class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        private MessageEncodingBindingElement _innerBindingElement;

        public GZipMessageEncodingBindingElement()
            : this(new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, System.Text.Encoding.UTF8))
        {
        }

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement messageEncoderBindingElement)
        {
            _innerBindingElement = messageEncoderBindingElement;
        }

        public MessageEncodingBindingElement InnerMessageEncodingBindingElement
        {
            get { return _innerBindingElement; }
            set { _innerBindingElement = value; }
        }

        public override MessageVersion MessageVersion
        {
            get { return _innerBindingElement.MessageVersion; }
            set { _innerBindingElement.MessageVersion = value; }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new GZipMessageEncoderFactory(_innerBindingElement.CreateMessageEncoderFactory());
        }

        public override BindingElement Clone()
        {
            return new GZipMessageEncodingBindingElement((MessageEncodingBindingElement)_innerBindingElement.Clone());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            if (typeof(T) == typeof(System.Xml.XmlDictionaryReaderQuotas))
                return _innerBindingElement.GetProperty<T>(context);
            return base.GetProperty<T>(context);
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.CanBuildInnerChannelListener<TChannel>();
        }
    }

    internal class GZipMessageEncoderFactory : MessageEncoderFactory
    {
        private readonly MessageEncoder _encoder;

        public GZipMessageEncoderFactory(MessageEncoderFactory innerFactory)
        {
            _encoder = new GZipMessageEncoder(innerFactory.Encoder);
        }

        public override MessageEncoder Encoder { get { return _encoder; } }

        public override MessageVersion MessageVersion { get { return _encoder.MessageVersion; } }

        private class GZipMessageEncoder : MessageEncoder
        {
            private const string GZipContentType = "application/x-gzip";
            private readonly MessageEncoder _inner;

            internal GZipMessageEncoder(MessageEncoder inner)
            {
                _inner = inner;
            }

            public override string ContentType { get { return GZipContentType; } }

            public override string MediaType { get { return GZipContentType; } }

            public override MessageVersion MessageVersion { get { return _inner.MessageVersion; } }

            public override bool IsContentTypeSupported(string contentType)
            {
                return contentType != null && contentType.StartsWith(GZipContentType, StringComparison.OrdinalIgnoreCase);
            }

            public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
            {
                byte[] data;
                using (MemoryStream input = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count))
                using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    gzip.CopyTo(output);
                    data = output.ToArray();
                }
                bufferManager.ReturnBuffer(buffer.Array);
                byte[] pooled = bufferManager.TakeBuffer(data.Length);
                Array.Copy(data, pooled, data.Length);
                Message message = _inner.ReadMessage(new ArraySegment<byte>(pooled, 0, data.Length), bufferManager);
                message.Properties.Encoder = this;
                return message;
            }

            public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
            {
                Message message = _inner.ReadMessage(new GZipStream(stream, CompressionMode.Decompress, true), maxSizeOfHeaders);
                message.Properties.Encoder = this;
                return message;
            }

            public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
            {
                ArraySegment<byte> plain = _inner.WriteMessage(message, maxMessageSize, bufferManager, 0);
                byte[] zipped;
                using (MemoryStream output = new MemoryStream())
                {
                    using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
                    {
                        gzip.Write(plain.Array, plain.Offset, plain.Count);
                    }
                    zipped = output.ToArray();
                }
                bufferManager.ReturnBuffer(plain.Array);
                byte[] pooled = bufferManager.TakeBuffer(zipped.Length + messageOffset);
                Array.Copy(zipped, 0, pooled, messageOffset, zipped.Length);
                return new ArraySegment<byte>(pooled, messageOffset, zipped.Length);
            }

            public override void WriteMessage(Message message, Stream stream)
            {
                using (GZipStream gzip = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    _inner.WriteMessage(message, gzip);
                }
                stream.Flush();
            }
        }
    }
}
