using System;
using WelvaNex.CourseBuilder;

// Checks the package interchange file named on the command line and prints isValid.
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: CourseBuilderExample.exe <package.zip>");
            return 2;
        }
        CourseModel course = new CourseModel();
        course.importPIF(args[0]);
        Console.WriteLine(course.isValid);
        return 0;
    }
}
