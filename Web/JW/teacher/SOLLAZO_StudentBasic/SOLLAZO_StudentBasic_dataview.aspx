<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_dataview" %>
