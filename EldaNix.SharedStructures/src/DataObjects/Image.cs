/*
 * Serializable image record holding raw bytes plus an ID, a numeric type, a name, a content type
 * and a size, each exposed through a read-write property.
 */
namespace EldaNix.SharedStructures.DataObjects
{
  [System.Serializable()]
  public class Image
  {
    protected long _iD;
    protected short _imageType;
    protected byte[] _imageData;
    protected string _imageName;
    protected string _imageContentType;
    protected long _imageSize;

    /// <summary>
    /// Leaves the data and the strings null and the numbers at 0.
    /// </summary>
    public Image() { }

    /// <summary>
    /// Stores the byte array reference without copying it, so later changes the caller makes to
    /// that array show through ImageData. ImageSize is kept as given and is not compared with the
    /// array length.
    /// </summary>
    public Image(long iD, 
      short imageType, 
      byte[] imageData,
      string imageName,
      string imageContentType,
      long imageSize)
    {
      _iD = iD;
      _imageType = imageType;
      _imageData = imageData;
      _imageName = imageName;
      _imageContentType = imageContentType;
      _imageSize = imageSize;
    }

    public long ID
    {
      get
      {
        return _iD;
      }
      set
      {
        _iD = value;
      }
    }

    public short ImageType
    {
      get
      {
        return _imageType;
      }
      set
      {
        _imageType = value;
      }
    }

    public byte[] ImageData
    {
      get
      {
        return _imageData;
      }
      set
      {
        _imageData = value;
      }
    }

    public string ImageName
    {
      get
      {
        return _imageName;
      }
      set
      {
        _imageName = value;
      }
    }

    public string ImageContentType
    {
      get
      {
        return _imageContentType;
      }
      set
      {
        _imageContentType = value;
      }
    }

    public long ImageSize
    {
      get
      {
        return _imageSize;
      }
      set
      {
        _imageSize = value;
      }
    }
  }
}
