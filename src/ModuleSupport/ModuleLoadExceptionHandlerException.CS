using System;
using System.Runtime.Serialization;
using System.Security;
using System.Runtime.CompilerServices;

namespace ModuleSupport
{
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        private System.Exception nestedException;
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
            System.Type type = typeof(System.Exception);
            NestedException = (System.Exception)info.GetValue("NestedException", type);
        }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public System.Exception NestedException
        {
            get
            {
                return nestedException;
            }
            set
            {
                nestedException = value;
            }
        }
        public override string ToString()
        {
            string a;
            if (InnerException != null)
            {
                a = InnerException.ToString();
            }
            else
            {
                a = string.Empty;
            }
            string b;
            if (NestedException != null)
            {
                b = NestedException.ToString();
            }
            else
            {
                b = string.Empty;
            }
            return string.Format(formatString, new object[]
			{
				GetType(),
				(Message != null) ? Message : string.Empty,
				(a != null) ? a : string.Empty,
				(b != null) ? b : string.Empty
			});
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            System.Exception nested;
            System.Type type = typeof(System.Exception);
            nested = NestedException;
            info.AddValue("NestedException", nested, type);
        }
    }
}
