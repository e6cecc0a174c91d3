/*
 * SummaryModel holds an untyped ArrayList of lottery codes and a money exchange.
 */
using System.Collections;
public class SummaryModel {
    public SummaryModel(){}    
    public ArrayList lotteryCodes{get;set;}
    public long moneyExchange{get;set;}
}
