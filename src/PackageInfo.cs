/*
 * Steps forward or back through the package array in the loaded Data.Root.
 */
using PriveLio;

public class PackageInfo
{

  //한 세트 받아서 다음번에는 다음 세트를 리턴한다.
  public static Data.Package NextPackage(Data.Package package)
  {
    int nextIndex = package.index;

    // This works only while package.index equals the package's array position. With 5 packages,
    // index 4 has no next package and gives null.
    if ((nextIndex + 1) < DataContainer<Data.Root>.Data.packages.Length)
    {
      return DataContainer<Data.Root>.Data.packages[nextIndex + 1];
    }
    else
    {
      return null;
    }
  }

  public static Data.Package PrevPackage(Data.Package package)
  {
    int nextIndex = package.index;
    if ((nextIndex - 1) >= 0)
    {
      return DataContainer<Data.Root>.Data.packages[nextIndex - 1];
    }
    else
    {
      return null;
    }
  }

}
