// Stand-in for the outside PersistentObjects library: a base for objects that are saved whole to
// a file and loaded back, each file holding the version number of the class that wrote it.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PersistentObjects
{
    [Serializable]
    public abstract class Persistent
    {
        /// <summary>
        /// The object as last saved or loaded; not saved itself.
        /// </summary>
        [NonSerialized]
        private byte[] storedImage;

        /// <summary>
        /// Raise this when the stored fields of a class change; Load refuses a file written under
        /// another number.
        /// </summary>
        public abstract int CurrentVersion();

        public virtual void Validate()
        {
        }

        /// <summary>
        /// True until the object is first saved or loaded, and whenever it differs from that copy.
        /// </summary>
        public bool Modified
        {
            get
            {
                byte[] image = Image();
                if (storedImage == null || storedImage.Length != image.Length)
                    return true;
                for (int i = 0; i < image.Length; i++)
                {
                    if (image[i] != storedImage[i])
                        return true;
                }
                return false;
            }
        }

        public void Save(string fileName)
        {
            byte[] image = Image();
            using (FileStream stream = File.Create(fileName))
            {
                new BinaryFormatter().Serialize(stream, CurrentVersion());
                stream.Write(image, 0, image.Length);
            }
            storedImage = image;
        }

        /// <summary>
        /// Throws FileNotFoundException when there is no file, and an Exception when the file was
        /// written under another version of its class.
        /// </summary>
        public static object Load(string fileName)
        {
            Persistent loaded;
            using (FileStream stream = File.OpenRead(fileName))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                int version = (int)formatter.Deserialize(stream);
                loaded = (Persistent)formatter.Deserialize(stream);
                if (version != loaded.CurrentVersion())
                    throw new Exception("The file " + fileName + " holds version " + version + " of " + loaded.GetType().Name
                        + ", but version " + loaded.CurrentVersion() + " is needed.");
            }
            loaded.Validate();
            loaded.storedImage = loaded.Image();
            return loaded;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        private byte[] Image()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, this);
                return stream.ToArray();
            }
        }
    }
}
