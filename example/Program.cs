// Prints the text of each file named on the command line.
using System;
using TextExtraction;

foreach (string path in args)
{
    Console.WriteLine(new TextExtractor(path).GetString(path));
}
